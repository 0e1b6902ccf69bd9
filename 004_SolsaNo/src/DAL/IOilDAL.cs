/*
 * Adds to the generic Oil store a query for oils matching a filter string.
 */
using SolsaNo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.DAL
{
    public interface IOilDAL : IBaseDAL<Oil>
    {
        Task<List<Oil>> GetOilsByFilter(string filter);
    }
}
