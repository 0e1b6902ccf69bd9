/*
 * Use-category lookups by Guid or name, tag lists with an optional filter, featured and top-level
 * sets, and a suggestion call that returns success.
 */
using SolsaNo.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.Services
{
    public interface IUseCategoryService
    {
        Task<UseCategory> GetUseCategoryAsync(Guid useCategoryId);
        Task<UseCategory> GetUseCategoryByNameAsync(string name);
        Task<List<UseCategory>> GetAllTagsAsync();
        Task<List<UseCategory>> GetFilteredTagsAsync(string filter);
        Task<UseCategory> GetUseAsync(Guid useTagId);
        Task<bool> SuggestUseAsync(string use);
        Task<List<UseCategory>> GetFeaturedUseCategoriesAsync();
        Task<List<UseCategory>> GetTopLevelUsesAsync();
        Task<List<TopLevelUseCategory>> GetTopLevelUsesCategoryAsync();
        Task<UseCategory> GetByIdAsync(Guid id);
        /// <summary>
        /// The only synchronous member: picks the top-level uses out of a collection the caller
        /// supplies, rather than fetching them.
        /// </summary>
        List<UseCategory> GetTopLevelUses(IEnumerable<UseCategory> useCategories);
    }
}
