/*
 * Refit suggestion endpoint; the api-key header set on the interface goes with every call.
 */
using SolsaNo.Models.Search;
using Refit;
using System.Threading.Tasks;

namespace SolsaNo.SAL.Interfaces
{
    [Headers("api-key: YOUR_SEARCH_API_KEY")]
    public interface ISearchApi
    {
        /// <summary>
        /// AliasAs sets the api-version, $top and $filter query keys; by default results are capped
        /// at 100 and exclude Hidden or IsDeleted entries.
        /// </summary>
        [Get("/indexes/recipes/docs/suggest")]
        Task<SuggesterResult> GetNameSuggestions(string search, [AliasAs("api-version")] string apiVersion = "2015-02-28", string suggesterName = "title", [AliasAs("$top")] int top = 100, [AliasAs("$filter")]string filter = "Hidden eq false and IsDeleted eq false and ApprovalStatus eq 1");
    }
}
