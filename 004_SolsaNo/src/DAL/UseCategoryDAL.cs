/*
 * Stores use categories in the shared file store. It offers lookup by name, a sorted listing and a
 * search for text anywhere in the name, and each of these loads the full list first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class UseCategoryDAL : BaseFileDAL<UseCategory>, IUseCategoryDAL
    {
        /// <summary>
        /// Compares lowercased names, so "Sleep" finds "sleep". It returns null when nothing
        /// matches.
        /// </summary>
        public async Task<UseCategory> GetUseCategoryByName(string name)
        {
            var items = await GetAllAsync();
            return items.FirstOrDefault(x => x.Name.ToLower() == name.ToLower());
        }

        public async Task<List<UseCategory>> GetAllUseTags()
        {
            var items = await GetAllAsync();
            return items.OrderBy(x=>x.Name).ToList();
        }

        /// <summary>
        /// Matches anywhere in the name, so "eep" finds "Sleep". Results are ordered by name.
        /// </summary>
        public async Task<List<UseCategory>> GetFilteredUseTags(string filter)
        {
            filter = filter.ToLower();
            var items = (await GetAllAsync()).Where(x => x.Name.ToLower().Contains(filter));
            return items.OrderBy(x=>x.Name).ToList();
        }
    }
}
