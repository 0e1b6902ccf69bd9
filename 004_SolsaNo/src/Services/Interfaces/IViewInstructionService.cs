/*
 * Declares one async lookup returning a string for a view name.
 */
using System.Threading.Tasks;
using SolsaNo.Models;

namespace SolsaNo.Services.Interfaces
{
    public interface IViewInstructionService
    {
        Task<string> GetInspectionsForViewAsync(string viewName);
    }
}
