// Part of the server stand-in: the app API routes (ITochiApi) that start-up and the account use.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public static class AppRoutes
    {
        public static void Map(WebApplication app, Store store, Broker broker)
        {
            app.MapGet("/ServerTime", () => Json(DateTimeOffset.UtcNow));

            app.MapPost("/users", async (HttpContext ctx) =>
            {
                var user = await Body<JObject>(ctx);
                var email = (string)user["LoginEmail"];
                if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty((string)user["Password"]))
                    return Results.BadRequest("LoginEmail and Password are required");
                lock (store.Lock)
                {
                    if (store["users"].Any(u => string.Equals((string)u["LoginEmail"], email, StringComparison.OrdinalIgnoreCase)))
                        return Results.Conflict("A user with this e-mail exists");
                    user["Id"] = Guid.NewGuid();
                    user["DateCreated"] = DateTimeOffset.UtcNow;
                    if (string.IsNullOrEmpty((string)user["CustomerEmail"]))
                        user["CustomerEmail"] = email;
                    // The account's standing is the server's: a new user has no subscription, mentorship or mentor.
                    foreach (var flag in new[] { "IsSubscribed", "IsMentor", "IsAdmin", "IsConnectedToMentor", "HasLoggedIn" })
                        user[flag] = false;
                    user["MentorCode"] = null;
                    user["MyMentorId"] = Guid.Empty;
                    store.Save("users", user);
                    return TokenResponse(store, (Guid)user["Id"]);
                }
            });

            app.MapPost("/oauth/token", async (HttpContext ctx) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                lock (store.Lock)
                {
                    var user = store["users"].FirstOrDefault(u =>
                        string.Equals((string)u["LoginEmail"], form["username"], StringComparison.OrdinalIgnoreCase)
                        && (string)u["Password"] == form["password"]);
                    if (form["grant_type"] != "password" || user == null)
                        return Results.BadRequest(new { error = "invalid_grant" });
                    return TokenResponse(store, (Guid)user["Id"]);
                }
            });

            app.MapGet("/users/me", (HttpContext ctx) => WithUser(store, ctx, user => Json(Public(user))));

            app.MapPost("/users/UserLoggedIn/{userId:guid}", (HttpContext ctx, Guid userId) => WithUser(store, ctx, user =>
            {
                if ((Guid)user["Id"] != userId)
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                user["HasLoggedIn"] = true;
                return Results.Ok();
            }));

            app.MapGet("/downloads/appdata/{platform:int}", (HttpContext ctx, int platform) =>
            {
                var since = Store.ParseDate(ctx.Request.Query["dateTime"]);
                lock (store.Lock)
                    return Json(new
                    {
                        UseCategories = store.ChangedSince(store["useCategories"], since),
                        TopLevelUseCategories = store.ChangedSince(store["topLevelUseCategories"], since),
                        Oils = store.ChangedSince(store["oils"], since),
                        Faqs = store.ChangedSince(store["faqs"], since),
                        ViewInstructions = store.ChangedSince(store["viewInstructions"].Where(v => v["Platform"] == null || (int)v["Platform"] == platform), since),
                        FeaturedRecipes = store.ChangedSince(store["featuredRecipes"], since),
                    });
            });

            app.MapGet("/downloads/userdata", (HttpContext ctx) => WithUser(store, ctx, user =>
            {
                var since = Store.ParseDate(ctx.Request.Query["dateTime"]);
                var id = (Guid)user["Id"];
                var favorites = (user["FavoriteRecipeIds"] as JArray)?.Select(f => (Guid)f).ToList() ?? new System.Collections.Generic.List<Guid>();
                return Json(new
                {
                    User = Public(user),
                    Mentor = user["MyMentorId"] != null && user["MyMentorId"].Type != JTokenType.Null ? store.Find("mentors", (Guid)user["MyMentorId"]) : null,
                    Contacts = store.ChangedSince(store["contacts"].Where(c => (Guid?)c["OwnerId"] == id), since),
                    ContactGroups = store.ChangedSince(store["contactGroups"].Where(g => (Guid?)g["OwnerId"] == id), since),
                    MyRecipes = store.ChangedSince(store["recipes"].Where(r => (Guid?)r["AuthorId"] == id), since),
                    FavoriteRecipes = store.ChangedSince(store["recipes"].Where(r => favorites.Contains((Guid)r["Id"])), since),
                });
            }));
        }

        static IResult TokenResponse(Store store, Guid userId) =>
            Json(new { access_token = store.IssueToken(userId), token_type = "bearer", expires_in = 14 * 24 * 3600 });

        /// <summary>
        /// A user record as the app sees it: everything but the password.
        /// </summary>
        public static JObject Public(JObject user)
        {
            var copy = (JObject)user.DeepClone();
            copy.Remove("Password");
            return copy;
        }

        /// <summary>
        /// Runs <paramref name="action"/> under the store's lock for the bearer token's user; 401 without one.
        /// </summary>
        public static IResult WithUser(Store store, HttpContext ctx, Func<JObject, IResult> action)
        {
            var header = (string)ctx.Request.Headers.Authorization;
            var token = header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
            lock (store.Lock)
            {
                var id = store.UserOfToken(token);
                var user = id == null ? null : store.Find("users", id.Value);
                return user == null ? Results.Unauthorized() : action(user);
            }
        }

        public static IResult Json(object value) =>
            Results.Text(JsonConvert.SerializeObject(value), "application/json");

        public static async Task<T> Body<T>(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }
    }
}
