/*
 * Fetches a share link string asynchronously, or shares it directly.
 */
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IBranchService
    {
        Task<string> GetBranchLink();
        Task ShareBranchLink();
    }
}
