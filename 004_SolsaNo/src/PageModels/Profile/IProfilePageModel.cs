/*
 * Profile page model contract that holds a settable User and Mentor.
 */
using SolsaNo.Models;

namespace SolsaNo.PageModels.Profile
{
    public interface IProfilePageModel
    {
        User User { get; set; }
        Mentor Mentor { get; set; }
    }
}
