/*
 * Gets name suggestions for typed search text from the search service layer. Failures are reported
 * to the insight service, and every path hands back a list rather than null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.Models.Search;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    public class SearchService : ISearchService
    {
        private readonly ISearchSal searchSal;
        private readonly IInsightService insightService;

        public SearchService(ISearchSal searchSal, IInsightService insightService)
        {
            this.searchSal = searchSal;
            this.insightService = insightService;
        }

        /// <summary>
        /// Blank text has no suggestions; a failed search is reported and shows none.
        /// </summary>
        public async Task<List<SuggesterResult.Suggestion>> GetSuggestions(string search)
        {
            // Null, empty and whitespace-only text return at once, without a server call.
            if (string.IsNullOrWhiteSpace(search))
                return new List<SuggesterResult.Suggestion>();

            try
            {
                var result = await searchSal.GetNameSuggestions(search);
                // A missing result, or a result without Value, gives an empty list; an exception
                // from the call is caught below.
                return result?.Value ?? new List<SuggesterResult.Suggestion>();
            }
            catch (Exception ex)
            {
                insightService.ReportError(ex);
                return new List<SuggesterResult.Suggestion>();
            }
        }
    }
}
