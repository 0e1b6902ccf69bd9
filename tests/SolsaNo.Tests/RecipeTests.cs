/*
 * Runs end-to-end tests for the recipe features. Each test starts a server host seeded with JSON,
 * signs up a user by scripting the phone app, then runs a command script and checks the printed
 * screens and the server's store. SignUp returns the user's data directory and stored record,
 * Screens splits the output at the prompt, and Screen picks the last chunk that starts with a
 * command. The last group calls the server over HTTP directly, and through ITochiApi with Refit,
 * to check listing, ownership, voting and testimonial approval.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Refit;
using SolsaNo.DAL;
using SolsaNo.DTO;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Server;
using SolsaNo.Services;
using Xunit;

namespace SolsaNo.Tests
{
    public class RecipeTests
    {
        /// <summary>
        /// Ids shared by the seed and the asserts; being static, they keep the same values for
        /// every test in one run.
        /// </summary>
        static readonly Guid Sleep = Guid.NewGuid(), Lavender = Guid.NewGuid(), Roller = Guid.NewGuid(), Spray = Guid.NewGuid();

        /// <summary>
        /// Builds one seed recipe with a fresh author, approval status 1, a single ingredient of
        /// ten drops linked to the Lavender oil, and at most one use category.
        /// </summary>
        static object Recipe(Guid id, string title, int rating, string created, Guid? use = null) => new
        {
            Id = id, AuthorId = Guid.NewGuid(), Title = title, Instructions = "Mix well.", Rating = rating, ApprovalStatus = 1, DateCreated = created,
            RecipeIngredients = new[] { new { Quantity = "10", Unit = "drops", Name = "Lavender", OilId = (Guid?)Lavender } },
            UseCategoryIds = use == null ? new Guid[0] : new[] { use.Value }
        };

        /// <summary>
        /// With newest-first listing this seed puts Kitchen Spray (2024-02-01) first and Sleepy
        /// Roller second, then bulk recipes from Bulk 14 (2023-01-15) down to Bulk 00 (2023-01-01).
        /// Bulk recipes have rating 0 and no use category, and Sleepy Roller is the only featured
        /// recipe and the only one with a testimonial.
        /// </summary>
        static string Seed(int bulk = 0) => JsonConvert.SerializeObject(new
        {
            useCategories = new[] { new { Id = Sleep, Name = "Sleep" } },
            oils = new[] { new { Id = Lavender, Name = "Lavender", LatinName = "Lavandula" } },
            recipes = new[] { Recipe(Roller, "Sleepy Roller", 3, "2024-01-01", Sleep), Recipe(Spray, "Kitchen Spray", 1, "2024-02-01") }
                .Concat(Enumerable.Range(0, bulk).Select(i => Recipe(Guid.NewGuid(), $"Bulk {i:00}", 0, $"2023-01-{i + 1:00}"))),
            featuredRecipes = new[] { Recipe(Roller, "Sleepy Roller", 3, "2024-01-01", Sleep) },
            recipeTestimonials = new[] { new { Id = Guid.NewGuid(), RecipeId = Roller, AuthorId = Guid.NewGuid(), AuthorName = "Maria", Testimonial = "Kids sleep fast.", Rating = 2, ApprovalStatus = 1 } },
            viewInstructions = new[] { new { Id = Guid.NewGuid(), ViewName = "RecipesHome", Instructions = "Swipe the cards." } },
        });

        static (string data, JObject user) SignUp(ServerHost server)
        {
            var data = PhoneRun.NewDataDir();
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            // The script fills in the sign-up form and saves; the new user is then found by its
            // unique email.
            PhoneRun.Run(server.Url, data, $"type tbEmail {email}\ntype tbPassword secret1\ntype tbFirstName Ann\ntype tbLastname Lee\ntap Save\nquit\n");
            // The store is read under its lock, and Single throws unless sign-up created exactly
            // one user with that email.
            lock (server.Store.Lock)
                return (data, server.Store["users"].Single(u => (string)u["LoginEmail"] == email));
        }

        /// <summary>
        /// A trailing quit ends the app; splitting on a newline followed by "&gt; " gives one chunk
        /// per command, each starting with the command text.
        /// </summary>
        static string[] Screens(ServerHost server, string data, string script) => PhoneRun.Run(server.Url, data, script + "\nquit\n").Split("\n> ");

        /// <summary>
        /// Last picks the final chunk when a command runs more than once, such as tap Add
        /// Testimonial; a prefix such as "tap Show More" matches the full command.
        /// </summary>
        static string Screen(string[] screens, string command) => screens.Last(s => s.StartsWith(command));

        /// <summary>
        /// Gives null when nothing matches and throws when more than one record does.
        /// </summary>
        static JObject Stored(ServerHost server, string collection, Func<JObject, bool> match)
        {
            lock (server.Store.Lock)
                return server.Store[collection].SingleOrDefault(match);
        }

        [Fact]
        public async Task RecipesTab_ListsNewestPaged_AndShowsAPickedSearch()
        {
            // Fifteen bulk recipes plus the two named ones make seventeen: the first page ends at
            // item 15, Bulk 02, and Load More brings items 16 and 17, ending with Bulk 00.
            await using var server = await PhoneRun.StartServer(Seed(bulk: 15));
            var (data, _) = SignUp(server);

            // Opens the recipes tab, loads the next page, searches for spray, then picks the first
            // search result.
            var screens = Screens(server, data, "tab 2\ntap Load More\ntype search spray\nitem 1");
            var first = Screen(screens, "tab 2");
            Assert.Matches(@"Newest Recipes[\s\S]*1\. Kitchen Spray[\s\S]*2\. Sleepy Roller", first);
            Assert.Contains("15. Bulk 02", first);
            Assert.DoesNotContain("Bulk 01", first);
            Assert.Contains("[Load More]", first);
            var more = Screen(screens, "tap Load More");
            Assert.Contains("17. Bulk 00", more);
            Assert.DoesNotContain("[Load More]", more);
            Assert.Contains("1. Kitchen Spray", Screen(screens, "type search"));
            var picked = Screen(screens, "item 1");
            Assert.Contains("Recipes for \"Kitchen Spray\"", picked);
            // Only the text from the results heading onward is checked, because Sleepy Roller may
            // appear earlier on the same screen.
            Assert.DoesNotContain("Sleepy Roller", picked.Substring(picked.IndexOf("Recipes for")));
        }

        [Fact]
        public async Task RecipeDetail_Votes_Favorites_Shares_AndLeadsToOilAndUse()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            var (data, user) = SignUp(server);

            // Item 2 is Sleepy Roller in newest-first order; tap 10 is expected to open the
            // Lavender oil page, and tapping lblName opens the recipes for the Sleep use.
            var screens = Screens(server, data, "tab 2\nitem 2\ntap btnUpVote\ntap btnFavorite\ntap Share\ntap 10\nback\ntap lblName\nmenu\ntap My Favorites");
            var detail = Screen(screens, "item 2");
            Assert.Contains("Sleepy Roller  #lblRecipeTitle", detail);
            // The seeded rating of 3 shows as up votes, and one up vote raises it to 4.
            Assert.Contains("Up Votes: 3", detail);
            Assert.Contains("Kids sleep fast.", detail);
            Assert.Contains("Up Votes: 4", Screen(screens, "tap btnUpVote"));
            // The shared text is the title, the use category, the ingredient line and the
            // instructions, separated by blank lines.
            Assert.Contains("[share] Sleepy Roller\n\nSleep\n\n10 drops Lavender\n\nMix well.", Screen(screens, "tap Share"));
            Assert.Contains("== OilDetailPage \"Lavender\"", Screen(screens, "tap 10"));
            Assert.Contains("Recipes for Sleep", Screen(screens, "tap lblName"));
            Assert.Matches(@"My Favorites[\s\S]*1\. Sleepy Roller", Screen(screens, "tap My Favorites"));
            // user is the record taken from the store at sign-up, and it is read here under the
            // lock after the script favorited Sleepy Roller.
            lock (server.Store.Lock)
                Assert.Equal(new[] { Roller }, ((JArray)user["FavoriteRecipeIds"]).Select(x => (Guid)x));
        }

        [Fact]
        public async Task Testimonials_LikeShowMoreAndAddOwn()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            var (data, user) = SignUp(server);

            // Tapping Maria opens the seeded testimonial, and liking it raises its seeded rating
            // of 2 to 3; the new testimonial is saved unapproved under the user's full name.
            var screens = Screens(server, data, "tab 2\nitem 2\ntap Maria\ntap btnLike\nback\ntap Show More Testimonials\nback\n" +
                "tap Add Testimonial\ntype popupEditor Lovely scent.\ntap popupBtnSave\nanswer OK\ntap Add Testimonial");
            Assert.Contains("== RecipeTestimonialPopupView", Screen(screens, "tap Maria"));
            Assert.Contains("3 likes", Screen(screens, "tap btnLike"));
            Assert.Contains("== ContentPopupView \"Testimonials\"", Screen(screens, "tap Show More"));
            Assert.Contains("will show once it is approved", Screen(screens, "tap popupBtnSave"));
            // The final screen comes from the second tap Add Testimonial and must still show the
            // text that was saved.
            Assert.Contains("<: Lovely scent.>", screens.Last());
            // Matching by author id finds only the user's own testimonial, since the seeded one
            // has a random author.
            var own = Stored(server, "recipeTestimonials", t => (Guid)t["AuthorId"] == (Guid)user["Id"]);
            Assert.Equal(0, (int)own["ApprovalStatus"]);
            Assert.Equal("Ann Lee", (string)own["AuthorName"]);
        }

        [Fact]
        public async Task AddRecipe_WizardSavesAfterTermsOfUse_IntoMine()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            var (data, user) = SignUp(server);

            // The wizard picks, removes and re-picks the Sleep use, adds "1 salt" and then "5
            // drops lavender", moves the first ingredient down so lavender leads, writes one
            // instruction, previews, and saves after agreeing to the terms.
            var screens = Screens(server, data, "tab 2\ntap Add Recipe\ntype tbRecipeTitle Calm Bath\ntap Add Uses\nitem 1\ntap btnRemoveUse\ntap Add Uses\nitem 1\ntap Next\n" +
                "tap Add Ingredient\ntype tbQuantity 1\ntype tbIngredientName salt\ntap tbiSave\n" +
                "tap Add Ingredient\ntype tbQuantity 5\ntype tbUnit drops\ntype tbIngredientName lavender\ntap tbiSave\ntap Move Down\n" +
                "tap Next\ntap btnAddInstruction\ntype popupEditor Add to a warm bath.\ntap Done\ntap Next\ntap Save\nanswer Agree\nmenu\ntap My Recipes");
            Assert.Contains("1. Sleep", Screen(screens, "item 1"));
            Assert.DoesNotContain("#lblUseCategoryName", Screen(screens, "tap btnRemoveUse"));
            Assert.Matches(@"1\. 5 drops lavender[\s\S]*2\. 1 salt", Screen(screens, "tap Move Down"));
            Assert.Matches(@"Calm Bath  #lblRecipeTitle[\s\S]*Add to a warm bath\.[\s\S]*Sleep", Screen(screens, "tap Next"));
            Assert.Contains("Terms of Use", Screen(screens, "tap Save"));
            Assert.Matches(@"My Recipes[\s\S]*1\. Calm Bath", Screen(screens, "tap My Recipes"));
            var saved = Stored(server, "recipes", r => (string)r["Title"] == "Calm Bath");
            Assert.Equal((Guid)user["Id"], (Guid)saved["AuthorId"]);
            Assert.Equal(0, (int)saved["ApprovalStatus"]);
            // The lower-case lavender ingredient is stored linked to the Lavender oil id, and it
            // sits at index 0 because Move Down put it first.
            Assert.Equal(Lavender, (Guid)saved["RecipeIngredients"][0]["OilId"]);
            Assert.Equal(new[] { Sleep }, saved["UseCategoryIds"].Select(x => (Guid)x));
        }

        [Fact]
        public async Task RecipeDetail_ReportsAny_DeletesOwn_AdminHides()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            var (data, user) = SignUp(server);
            // Makes the user an admin and the author of Kitchen Spray, so the detail pages show
            // Hide on someone else's recipe and Delete on the user's own.
            lock (server.Store.Lock)
            {
                user["IsAdmin"] = true;
                server.Store.Find("recipes", Spray)["AuthorId"] = user["Id"];
            }

            // Item 2, Sleepy Roller, is reported and then hidden; item 1, Kitchen Spray, is then
            // opened and deleted.
            var screens = Screens(server, data, "tab 2\nitem 2\ntap Report\ntype popupEditor Wrong dose\ntap popupBtnSave\nanswer OK\n" +
                "tap tbiHide\nanswer Hide\nitem 1\ntap tbiDelete\nanswer Delete");
            Assert.Contains("[toolbar] Hide", Screen(screens, "item 2"));
            Assert.DoesNotContain("[toolbar] Delete", Screen(screens, "item 2"));
            Assert.Contains("[toolbar] Delete", Screen(screens, "item 1"));
            // The leading dot limits the match to numbered list entries, so a hidden recipe must
            // not be listed at all.
            Assert.DoesNotContain(". Sleepy Roller", Screen(screens, "answer Hide"));
            Assert.DoesNotContain("Kitchen Spray", screens.Last());
            Assert.Equal("Wrong dose", (string)Stored(server, "recipeReports", r => (Guid)r["RecipeId"] == Roller)["Message"]);
            Assert.True((bool)Stored(server, "recipes", r => (Guid)r["Id"] == Roller)["Hidden"]);
            Assert.True((bool)Stored(server, "recipes", r => (Guid)r["Id"] == Spray)["IsDeleted"]);
        }

        [Fact]
        public async Task FeaturedRecipesAndViewInstructions_ReachWhatShowsThem()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            var (data, _) = SignUp(server);

            // Featured recipes are expected above the newest list on the tab, and tapping the
            // featured title opens the detail page.
            var screens = Screens(server, data, "tab 2\ntap Sleepy Roller");
            Assert.Matches(@"Sleepy Roller[\s\S]*Newest Recipes", Screen(screens, "tab 2"));
            Assert.Contains("== RecipeDetailPage", Screen(screens, "tap Sleepy Roller"));

            // Points device storage at the phone run's data directory, so the app's own DAL and
            // service classes run in this process against the data that run left there.
            Standins.DeviceStorage.DataPath = data;
            Assert.Equal("Swipe the cards.", await new ViewInstructionService(new ViewInstructionDAL()).GetInspectionsForViewAsync("RecipesHome"));
            Assert.Equal("Sleepy Roller", (await new FeaturedRecipeService(new FeaturedRecipeDAL()).GetFeaturedRecipesAsync()).Single().Title);
        }

        // Rules the jobs rest on: the server's lists, votes, saves and the testimonial approval the app's API calls reach.

        static async Task<HttpClient> Client(ServerHost server, string name, bool admin = false)
        {
            // Signs up through the API with a unique email, sends the returned access_token as a
            // bearer token, and sets IsAdmin on the last stored user, relying on the new user
            // being appended last.
            var http = new HttpClient { BaseAddress = new Uri(server.Url) };
            var signUp = await http.PostAsync("/users", Json(new { LoginEmail = name + Guid.NewGuid() + "@example.com", Password = "secret", FirstName = name }));
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)JObject.Parse(await signUp.Content.ReadAsStringAsync())["access_token"]);
            lock (server.Store.Lock)
                server.Store["users"].Last()["IsAdmin"] = admin;
            return http;
        }

        static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        /// <summary>
        /// Parses a JSON array of recipes and keeps only their titles, in the order the server
        /// returned them.
        /// </summary>
        static async Task<string[]> Titles(HttpClient http, string url) =>
            JArray.Parse(await http.GetStringAsync(url)).Select(r => (string)r["Title"]).ToArray();

        [Fact]
        public async Task Server_ListsApprovedVisibleRecipesNewestFirst_AndKeepsEditsToTheAuthor()
        {
            await using var server = await PhoneRun.StartServer(Seed(bulk: 3));
            var author = await Client(server, "author");
            var other = await Client(server, "other");

            // With three bulk recipes five are visible: take=3 gives the two named ones and Bulk
            // 02, skip=3 gives the other two, and the filter and use-category queries each match
            // only Sleepy Roller.
            Assert.Equal(new[] { "Kitchen Spray", "Sleepy Roller", "Bulk 02" }, await Titles(author, "/recipes?skip=0&take=3"));
            Assert.Equal(new[] { "Bulk 01", "Bulk 00" }, await Titles(author, "/recipes?skip=3&take=3"));
            Assert.Equal(new[] { "Sleepy Roller" }, await Titles(author, "/recipes?skip=0&take=9&filter=roll"));
            Assert.Equal(new[] { "Sleepy Roller" }, await Titles(author, $"/recipes/use/{Sleep}?skip=0&take=9"));

            // The AuthorId in the body is random, yet the later checks let only the caller delete
            // the recipe; a new recipe starts unapproved and is therefore left out of the list.
            var created = JObject.Parse(await (await author.PostAsync("/recipes", Json(new { Title = "Mine", AuthorId = Guid.NewGuid() }))).Content.ReadAsStringAsync());
            Assert.Equal(0, (int)created["ApprovalStatus"]);
            Assert.DoesNotContain("Mine", await Titles(author, "/recipes?skip=0&take=9"));
            // A blank title is rejected; another user may not overwrite, delete or hide, the
            // author may delete, and a deleted recipe then reads as not found.
            Assert.Equal(HttpStatusCode.BadRequest, (await author.PostAsync("/recipes", Json(new { Title = " " }))).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await other.PostAsync("/recipes", Json(new { Id = created["Id"], Title = "Taken" }))).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await other.DeleteAsync($"/recipes/{created["Id"]}")).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await other.PutAsync($"/recipes/hide/{Roller}", null)).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await author.DeleteAsync($"/recipes/{created["Id"]}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await author.GetAsync($"/recipes/{created["Id"]}")).StatusCode);
        }

        [Fact]
        public async Task Server_CountsOneVotePerUser_AndOneLikePerTestimonial()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            var http = await Client(server, "voter");
            // Posts a vote on Sleepy Roller and returns the rating the server reports back.
            async Task<int> Vote(int vote) =>
                (int)JObject.Parse(await (await http.PostAsync("/recipes/vote", Json(new { RecipeId = Roller, Vote = vote }))).Content.ReadAsStringAsync())["Rating"];

            // Starting from the seeded rating of 3, an up vote gives 4, repeating it keeps 4,
            // switching to down gives 2, and 0 withdraws the vote back to 3, so each user counts
            // once.
            Assert.Equal(4, await Vote(1));
            Assert.Equal(4, await Vote(1));
            Assert.Equal(2, await Vote(-1));
            Assert.Equal(3, await Vote(0));

            var me = JObject.Parse(await http.GetStringAsync("/users/me"));
            // The seed holds one testimonial, so a match-all predicate finds it.
            var testimonial = (Guid)Stored(server, "recipeTestimonials", t => true)["Id"];
            // The first toggle returns the new like record; the second removes it and returns JSON
            // null, leaving the seeded rating of 2 unchanged.
            var like = await http.PostAsync($"/recipes/testimonials/toggleVote?id={me["Id"]}&recipeTestimonialId={testimonial}", null);
            Assert.Equal(testimonial, (Guid)JObject.Parse(await like.Content.ReadAsStringAsync())["RecipeTestimonialId"]);
            var unlike = await http.PostAsync($"/recipes/testimonials/toggleVote?id={me["Id"]}&recipeTestimonialId={testimonial}", null);
            Assert.Equal("null", await unlike.Content.ReadAsStringAsync());
            Assert.Equal(2, (int)Stored(server, "recipeTestimonials", t => true)["Rating"]);
        }

        [Fact]
        public async Task TestimonialApproval_ByAnAdmin_ThroughTheAppsApiCalls()
        {
            await using var server = await PhoneRun.StartServer(Seed());
            // Refit with the Newtonsoft serializer calls the server through the same API interface
            // the app uses, once with a normal user's client and once with an admin's.
            var settings = new RefitSettings(new NewtonsoftJsonContentSerializer());
            var user = RestService.For<ITochiApi>(await Client(server, "user"), settings);
            var admin = RestService.For<ITochiApi>(await Client(server, "admin", admin: true), settings);

            await user.SubmitTestimonial(new RecipeTestimonial { RecipeId = Roller, Testimonial = "Works." });
            Assert.Single((await user.GetRecipeAsync(Roller)).Testimonials);
            // A non-admin request for unapproved testimonials gets an error status, which Refit
            // raises as ApiException.
            await Assert.ThrowsAsync<ApiException>(() => user.GetUnapprovedTestimonials());
            var pending = Assert.Single(await admin.GetUnapprovedTestimonials());
            Assert.Equal("Works.", pending.Testimonial);

            // Approval takes the testimonial off the pending list, after which it appears on the
            // recipe for the user.
            await admin.SetTestimonialApprovalStatus(new SetRecipeApprovalStatusDto { Id = pending.Id, Status = ApprovalStatus.Approved });
            Assert.Empty(await admin.GetUnapprovedTestimonials());
            Assert.Contains((await user.GetRecipeAsync(Roller)).Testimonials, t => t.Testimonial == "Works.");
        }
    }
}
