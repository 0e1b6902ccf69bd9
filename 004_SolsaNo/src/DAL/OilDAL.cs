/*
 * Stores oils in the shared file store and adds a search by the start of the name that ignores
 * case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class OilDAL : BaseFileDAL<Oil>, IOilDAL
    {
        public async Task<List<Oil>> GetOilsByFilter(string filter)
        {
            // Both sides are lowercased, so "lav" matches "Lavender". An empty filter matches
            // every oil.
            filter = filter.ToLower();
            var items = await GetAllAsync();
            return items.Where(x => x.Name.ToLower().StartsWith(filter)).ToList();
        }
    }
}
