using SolsaNo.Models;
using SolsaNo.Models.Interfaces;

namespace SolsaNo.Extensions
{
    /// <summary>
    /// The app's IPerson is a WelraLia.Core IPerson, so the names follow WelraLia.Core's rules.
    /// </summary>
    public static class PersonExtensions
    {
        public static string GetFullName(this IPerson person)
        {
            return WelraLia.Core.Extensions.PersonExtensions.GetFullName(person);
        }

        public static string GetInitials(this IPerson person)
        {
            return WelraLia.Core.Extensions.PersonExtensions.GetInitials(person);
        }

        public static string GetMentorInitials(this Mentor mentor)
        {
            return mentor.GetInitials();
        }
    }
}
