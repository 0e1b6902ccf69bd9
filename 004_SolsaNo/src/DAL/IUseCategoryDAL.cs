/*
 * Extends the UseCategory store with lookup by name, a full tag list and a filter-string search.
 */
using SolsaNo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.DAL
{
    public interface IUseCategoryDAL : IBaseDAL<UseCategory>
    {
        Task<UseCategory> GetUseCategoryByName(string name);
        Task<List<UseCategory>> GetAllUseTags();
        Task<List<UseCategory>> GetFilteredUseTags(string filter);
    }
}
