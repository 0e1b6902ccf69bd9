/*
 * Service wrapper that exposes only the search text of the suggestion query.
 */
using SolsaNo.Models.Search;
using System.Threading.Tasks;

namespace SolsaNo.SAL.Interfaces
{
    public interface ISearchSal
    {
        Task<SuggesterResult> GetNameSuggestions(string search);
    }
}
