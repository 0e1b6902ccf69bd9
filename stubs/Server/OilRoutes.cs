// Part of the server stand-in: the use-category routes (ITochiApi) and the recipe title search (ISearchApi).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public static class OilRoutes
    {
        public static void Map(WebApplication app, Store store, Broker broker)
        {
            app.MapGet("/usecategories/featured", () =>
            {
                lock (store.Lock)
                    return AppRoutes.Json(store["useCategories"].Where(u => (bool?)u["Featured"] == true && (bool?)u["IsDeleted"] != true).ToList());
            });

            app.MapPost("/usecategories/suggest", async (HttpContext ctx) =>
            {
                var suggestion = await AppRoutes.Body<JObject>(ctx);
                if (string.IsNullOrWhiteSpace((string)suggestion?["Name"]))
                    return Results.BadRequest("Name is required");
                return AppRoutes.WithUser(store, ctx, user =>
                {
                    suggestion["UserId"] = user["Id"];
                    store.Save("useCategorySuggestions", suggestion);
                    return Results.Ok();
                });
            });

            // The recipe index's title suggester: titles containing the text, among the records the $filter keeps.
            app.MapGet("/indexes/recipes/docs/suggest", (HttpContext ctx) =>
            {
                var search = ((string)ctx.Request.Query["search"] ?? "").Trim();
                var filter = (string)ctx.Request.Query["$filter"];
                var top = int.TryParse(ctx.Request.Query["$top"], out var t) ? t : 5;
                lock (store.Lock)
                    return AppRoutes.Json(new
                    {
                        value = store["recipes"]
                            .Where(r => search != "" && ((string)r["Title"] ?? "").Contains(search, StringComparison.OrdinalIgnoreCase) && Matches(r, filter))
                            .OrderBy(r => (string)r["Title"])
                            .Take(top)
                            .Select(r => new JObject { ["@search.text"] = r["Title"], ["Id"] = r["Id"] })
                            .ToList()
                    });
            });
        }

        /// <summary>
        /// An OData filter of "Field eq value" terms joined by "and"; a missing field counts as false or 0.
        /// </summary>
        public static bool Matches(JObject record, string filter) =>
            string.IsNullOrWhiteSpace(filter) || filter.Split(" and ", StringSplitOptions.TrimEntries).All(term =>
            {
                var parts = term.Split(" eq ", StringSplitOptions.TrimEntries);
                var token = record[parts[0]];
                // A null or missing field here equals false or 0, unlike OData, where such a field
                // matches only eq null.
                var value = token == null || token.Type == JTokenType.Null ? (parts[1] == "true" || parts[1] == "false" ? "false" : "0") : token.ToString();
                return string.Equals(value, parts[1].Trim('\''), StringComparison.OrdinalIgnoreCase);
            });
    }
}
