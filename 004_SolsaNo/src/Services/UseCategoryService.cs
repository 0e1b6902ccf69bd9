/*
 * Top-level categories come from their own store and are sorted by type. Reading them caches their
 * ids in a field, and GetTopLevelUses filters any use list against that field, so the filter
 * depends on an earlier read. The three id lookups share one DAL call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.DAL;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;
using TochiCoreApi.Dtos;

namespace SolsaNo.Services
{
    /// <summary>
    /// Uses come from the local store; featured uses and suggestions go to the API. A top-level use
    /// has the Id of the use it heads.
    /// </summary>
    public class UseCategoryService : IUseCategoryService
    {
        private readonly IUseCategoryDAL useCategoryDAL;
        private readonly ITopLevelUseCategoryDAL topLevelUseCategoryDAL;
        private readonly ITochiApi tochiApi;
        private readonly IInsightService insightService;
        /// <summary>
        /// Empty until a top-level read, so GetTopLevelUses returns nothing before one; each read
        /// replaces the list.
        /// </summary>
        private List<Guid> topLevelUseIds = new List<Guid>();

        public UseCategoryService(IUseCategoryDAL useCategoryDAL, ITopLevelUseCategoryDAL topLevelUseCategoryDAL, ITochiApi tochiApi, IInsightService insightService)
        {
            this.useCategoryDAL = useCategoryDAL;
            this.topLevelUseCategoryDAL = topLevelUseCategoryDAL;
            this.tochiApi = tochiApi;
            this.insightService = insightService;
        }

        public async Task<UseCategory> GetUseCategoryAsync(Guid useCategoryId)
        {
            return await useCategoryDAL.GetAsync(useCategoryId);
        }

        public Task<UseCategory> GetUseAsync(Guid useTagId) => GetUseCategoryAsync(useTagId);

        public Task<UseCategory> GetByIdAsync(Guid id) => GetUseCategoryAsync(id);

        public async Task<UseCategory> GetUseCategoryByNameAsync(string name)
        {
            return await useCategoryDAL.GetUseCategoryByName(name);
        }

        public async Task<List<UseCategory>> GetAllTagsAsync()
        {
            return await useCategoryDAL.GetAllUseTags();
        }

        public async Task<List<UseCategory>> GetFilteredTagsAsync(string filter)
        {
            // A null filter becomes empty text before it reaches the DAL.
            return await useCategoryDAL.GetFilteredUseTags(filter ?? "");
        }

        /// <summary>
        /// Any API failure is reported and turned into false; true means only that the call
        /// returned.
        /// </summary>
        public async Task<bool> SuggestUseAsync(string use)
        {
            try
            {
                await tochiApi.SuggestUseCategory(new SuggestUseCategoryRequestDto { Name = use });
                return true;
            }
            catch (Exception ex)
            {
                insightService.ReportError(ex);
                return false;
            }
        }

        public async Task<List<UseCategory>> GetFeaturedUseCategoriesAsync()
        {
            // Unlike SuggestUseAsync, this lets API errors reach the caller.
            return await tochiApi.GetFeaturedUseCategoriesAsync();
        }

        /// <summary>
        /// In the order of Constants.TopLevelUseCategories (the order of their types).
        /// </summary>
        public async Task<List<TopLevelUseCategory>> GetTopLevelUsesCategoryAsync()
        {
            // OrderBy is stable, so categories with equal Type keep the store's order.
            var topLevelUses = (await topLevelUseCategoryDAL.GetAllAsync()).OrderBy(x => x.Type).ToList();
            topLevelUseIds = topLevelUses.Select(x => x.Id).ToList();
            return topLevelUses;
        }

        public async Task<List<UseCategory>> GetTopLevelUsesAsync()
        {
            await GetTopLevelUsesCategoryAsync();
            // Filters with the ids cached by the call above, so the result is the use tags that
            // head a top-level category.
            return GetTopLevelUses(await useCategoryDAL.GetAllUseTags());
        }

        /// <summary>
        /// Knows the top-level uses read by the last GetTopLevelUsesCategoryAsync or GetTopLevelUsesAsync.
        /// </summary>
        public List<UseCategory> GetTopLevelUses(IEnumerable<UseCategory> useCategories)
        {
            // Keeps the input order, not the type order: with cached ids {A, C} and uses A, B, C,
            // the result is A, C. Contains scans the list, so each use costs one pass over the
            // cached ids.
            return useCategories.Where(x => topLevelUseIds.Contains(x.Id)).ToList();
        }
    }
}
