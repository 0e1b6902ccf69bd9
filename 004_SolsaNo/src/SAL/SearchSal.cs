using System.Threading.Tasks;
using SolsaNo.Models.Search;
using SolsaNo.SAL.Interfaces;

namespace SolsaNo.SAL
{
    /// <summary>
    /// Recipe title suggestions with the search API's default suggester, cap and filter.
    /// </summary>
    public class SearchSal : ISearchSal
    {
        private readonly ISearchApi searchApi;

        public SearchSal(ISearchApi searchApi)
        {
            this.searchApi = searchApi;
        }

        public Task<SuggesterResult> GetNameSuggestions(string search)
        {
            return searchApi.GetNameSuggestions(search);
        }
    }
}
