using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolsaNo.Models.Search
{
    /// <summary>
    /// The search service's suggest answer: {"value":[{"@search.text": "...", "Id": recipe id}]}.
    /// </summary>
    public class SuggesterResult
    {
        [JsonProperty("value")]
        public List<Suggestion> Value { get; set; }

        public class Suggestion
        {
            [JsonProperty("@search.text")]
            public string SearchText { get; set; }

            public Guid Id { get; set; }
        }
    }
}
