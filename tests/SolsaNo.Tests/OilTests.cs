/*
 * Runs the phone app against a server seeded with two oils, two use categories and three recipes
 * to check the oils tab, the oil detail page, the dilution chart and search. It then exercises
 * UseCategoryService and SearchService directly against the same seed. Run gives each phone test a
 * fresh server and a signed-up user, can change the store in between, and returns the screens
 * split by command. The service tests reach the server over HTTP through Refit clients.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Refit;
using SolsaNo.DAL;
using SolsaNo.SAL;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Server;
using SolsaNo.Services;
using Xunit;

namespace SolsaNo.Tests
{
    public class OilTests
    {
        /// <summary>
        /// These are the Ids of the two use categories; they are spliced into Seed and parsed again
        /// for lookups.
        /// </summary>
        const string Sleep = "00000000-0000-0000-0000-000000000201", Calm = "00000000-0000-0000-0000-000000000202";

        /// <summary>
        /// The JSON is written with single quotes for readability and made valid by replacing every
        /// ' with ", so a value with an apostrophe would break it. Lemon precedes Lavender here, so
        /// name order in the tab does not come from the seed. Of the three Lavender recipes, only
        /// the first is both approved and not hidden, which the search tests rely on.
        /// </summary>
        static readonly string Seed = (@"{
  'oils': [
    { 'Id': '00000000-0000-0000-0000-000000000102', 'Name': 'Lemon', 'LatinName': 'Citrus limon', 'OilBadges': 'ATIP' },
    { 'Id': '00000000-0000-0000-0000-000000000101', 'Name': 'Lavender', 'LatinName': 'Lavandula angustifolia', 'OilBadges': 'ATN',
      'Description': 'A calming floral oil.', 'Details': 'Steam distilled from the flowers.', 'Safety': 'Keep out of reach of children.',
      'PrimaryUses': [ { 'UseCategoryId': '" + Sleep + @"', 'Aromatic': true } ], 'SecondaryUses': [ { 'UseCategoryId': '" + Calm + @"', 'Topical': true } ] }
  ],
  'useCategories': [ { 'Id': '" + Sleep + @"', 'Name': 'Sleep', 'Featured': true }, { 'Id': '" + Calm + @"', 'Name': 'Calm' } ],
  'topLevelUseCategories': [ { 'Id': '" + Calm + @"', 'Name': 'Calm', 'Type': 3 } ],
  'recipes': [
    { 'Id': '00000000-0000-0000-0000-000000000301', 'Title': 'Lavender Sleep Spray', 'ApprovalStatus': 1, 'UseCategoryIds': [ '" + Sleep + @"' ] },
    { 'Id': '00000000-0000-0000-0000-000000000302', 'Title': 'Lavender Secret', 'ApprovalStatus': 1, 'Hidden': true },
    { 'Id': '00000000-0000-0000-0000-000000000303', 'Title': 'Lavender Draft', 'ApprovalStatus': 0 }
  ]
}").Replace('\'', '"');

        /// <summary>
        /// Signs up on a new phone, then (after <paramref name="between"/> changed the server's data) runs the script on it;
        /// the screens come back by command.
        /// </summary>
        static async Task<string[]> Run(string script, Action<Store> between = null)
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var data = PhoneRun.NewDataDir();
            PhoneRun.Run(server.Url, data, "type tbEmail ann@example.com\ntype tbPassword secret\ntype tbFirstName Ann\ntype tbLastname Lee\ntap Save\nquit\n");
            lock (server.Store.Lock)
                between?.Invoke(server.Store);
            return PhoneRun.Run(server.Url, data, script + "\nquit\n").Split("\n> ");
        }

        /// <summary>
        /// Returns the first screen for a command and throws when none exists; with a repeated
        /// command, the earliest screen wins.
        /// </summary>
        static string After(string[] screens, string command) => screens.First(s => s.StartsWith(command));

        [Fact]
        public async Task OilsTab_ListsTheSyncedOilsByName_WithTheBadgeLegend()
        {
            // Basil is added to the store after sign-up, and the list shows it first by name.
            var screens = await Run("tab 1\ntap Aromatic\nanswer OK\ntap Photosensitizing", store => store.Save("oils", new JObject { ["Name"] = "Basil" }));

            Assert.Matches(@"1\. Basil\s+2\. Lavender\s+3\. Lemon", After(screens, "tab 1"));
            Assert.Contains("Photosensitizing", After(screens, "tab 1"));
            // Lines starting with "!!" are alerts; tapping a badge in the legend explains that
            // badge.
            Assert.Contains("!! Aromatic Oils showing this badge are Aromatic.", After(screens, "tap Aromatic"));
            Assert.Contains("!! Photosensitizing Oils showing this badge are Photosensitizing.", After(screens, "tap Photosensitizing"));
        }

        [Fact]
        public async Task OilDetail_ShowsTheOil_ExplainsBadges_SharesAndTabs()
        {
            // Item 1 is Lavender, the first oil by name in this seed.
            var screens = await Run("tab 1\nitem 1\ntap ivAttributeA\nanswer OK\ntap ivAttributeWarning\nanswer OK\ntap btnShare\ntap btnSafety");

            var detail = After(screens, "item 1");
            Assert.Contains("== OilDetailPage \"Lavender\"", detail);
            Assert.Contains("Lavandula angustifolia  #lblOilLatinName", detail);
            Assert.Contains("#ivAttributeN", detail);
            // Lavender's primary use Sleep is listed before its secondary use Calm.
            Assert.Matches(@"Sleep  #lblName\s+Calm  #lblName", detail);
            Assert.Contains("Steam distilled from the flowers.  #lblDetails", detail);
            Assert.Contains("!! Aromatic Lavender is Aromatic.", After(screens, "tap ivAttributeA"));
            Assert.Contains("!! Safety Keep out of reach of children.", After(screens, "tap ivAttributeWarning"));
            // Sharing sends the name, the Latin name and the description.
            Assert.Contains("[share] Lavender (Lavandula angustifolia)\nA calming floral oil.", After(screens, "tap btnShare"));
            Assert.Contains("Keep out of reach of children.  #lblSafety", After(screens, "tap btnSafety"));
        }

        [Fact]
        public async Task UseTapped_ShowsTheRecipesTabForThatUse()
        {
            var screens = await Run("tab 1\nitem 1\ntap Sleep");

            var recipes = After(screens, "tap Sleep");
            Assert.Contains("== RecipesHomePage", recipes);
            Assert.Contains("Lavender Sleep Spray", recipes);
        }

        [Fact]
        public async Task DilutionChart_SwitchesBetweenAgeAndRollerBottle()
        {
            var screens = await Run("tab 1\ntap btnDilutionChart\ntap btnRollerBottleDilution\ntap btnAgeDilution");

            // The chart opens on the age view; the roller bottle button swaps it for drop counts,
            // and the age button swaps back.
            Assert.Contains("Adults (Ages 11-1,000)", After(screens, "tap btnDilutionChart"));
            Assert.DoesNotContain("Drops of EO", After(screens, "tap btnDilutionChart"));
            Assert.Contains("Drops of EO for 6 tsp (30ml; 1 oz.) carrier oil", After(screens, "tap btnRollerBottleDilution"));
            Assert.DoesNotContain("Adults", After(screens, "tap btnRollerBottleDilution"));
            Assert.Contains("Adults (Ages 11-1,000)", After(screens, "tap btnAgeDilution"));
        }

        [Fact]
        public async Task Search_FindsOilsUsesAndRecipeTitles_AndOpensThem()
        {
            var screens = await Run("tab 1\ntype search la\nitem 1\nback\ntype search calm\nitem 1");

            // "la" matches Lavender and the approved, visible Sleep Spray, and the $ rules out
            // anything after them, so the hidden and unapproved recipes are absent; Lemon and its
            // Latin name contain no "la".
            Assert.Matches(@"1\. Lavender\s+2\. Lavender Sleep Spray\s*$", After(screens, "type search la"));
            Assert.Contains("== OilDetailPage \"Lavender\"", After(screens, "item 1"));
            // Searching "calm" finds the Calm use, whose item opens the recipes tab; Last picks
            // this second "item 1" screen, while After returns the first.
            Assert.Contains("== RecipesHomePage", screens.Last());
        }

        /// <summary>
        /// The app's own REST client for a new user of the server, as the phone's is after sign-up.
        /// </summary>
        static async Task<ITochiApi> SignedUpApi(ServerHost server)
        {
            var http = new HttpClient { BaseAddress = new Uri(server.Url) };
            var body = new StringContent("{\"LoginEmail\":\"bo@example.com\",\"Password\":\"secret\"}", Encoding.UTF8, "application/json");
            var token = JObject.Parse(await (await http.PostAsync("/users", body)).Content.ReadAsStringAsync());
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)token["access_token"]);
            return RestService.For<ITochiApi>(http, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        [Fact]
        public async Task UseCategoryService_ReadsStoredUses_AndAsksTheServerForFeaturedAndSuggestions()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            // DeviceStorage.DataPath is set to a new data directory before the DALs are created;
            // the DALs are then filled with the seed's use categories.
            Standins.DeviceStorage.DataPath = PhoneRun.NewDataDir();
            var uses = new UseCategoryDAL();
            var topLevel = new TopLevelUseCategoryDAL();
            var all = JObject.Parse(Seed);
            await uses.AddOrUpdateAllAsync(all["useCategories"].ToObject<System.Collections.Generic.List<Models.UseCategory>>());
            await topLevel.AddOrUpdateAllAsync(all["topLevelUseCategories"].ToObject<System.Collections.Generic.List<Models.TopLevelUseCategory>>());
            var service = new UseCategoryService(uses, topLevel, await SignedUpApi(server), new InsightService());

            Assert.Equal("Sleep", (await service.GetUseCategoryAsync(Guid.Parse(Sleep))).Name);
            Assert.Null(await service.GetByIdAsync(Guid.NewGuid()));
            // "AL" matches Calm regardless of case, and does not match Sleep.
            Assert.Equal(new[] { "Calm" }, (await service.GetFilteredTagsAsync("AL")).Select(u => u.Name));
            Assert.Equal(new[] { "Calm" }, (await service.GetTopLevelUsesAsync()).Select(u => u.Name));
            // Only Sleep is marked Featured in the seed.
            Assert.Equal(new[] { "Sleep" }, (await service.GetFeaturedUseCategoriesAsync()).Select(u => u.Name));

            // A named suggestion succeeds and reaches the server's store; an empty name returns
            // false, and Single shows it added nothing.
            Assert.True(await service.SuggestUseAsync("Focus"));
            Assert.False(await service.SuggestUseAsync(""));
            lock (server.Store.Lock)
                Assert.Equal("Focus", (string)server.Store["useCategorySuggestions"].Single()["Name"]);
        }

        [Fact]
        public async Task SearchService_SuggestsVisibleApprovedTitlesOnly_AndNothingForBlankOrFailedSearches()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            // A local factory for a Refit ISearchApi client on a given base URL.
            ISearchApi Api(string url) => RestService.For<ISearchApi>(new HttpClient { BaseAddress = new Uri(url) }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
            var search = new SearchService(new SearchSal(Api(server.Url)), new InsightService());

            var found = await search.GetSuggestions("lavender");
            // Only the approved, visible recipe is suggested, with its title and Id.
            Assert.Equal("Lavender Sleep Spray", found.Single().SearchText);
            Assert.Equal(Guid.Parse("00000000-0000-0000-0000-000000000301"), found.Single().Id);
            Assert.Empty(await search.GetSuggestions(" "));
            // A search against a port from PhoneRun.FreePort, where this test started no server,
            // yields an empty list rather than an exception.
            Assert.Empty(await new SearchService(new SearchSal(Api("http://127.0.0.1:" + PhoneRun.FreePort())), new InsightService()).GetSuggestions("lavender"));
            // The raw API call asks for one result filtered to approved recipes and returns a
            // single value.
            Assert.Single((await Api(server.Url).GetNameSuggestions("lavender", top: 1, filter: "ApprovalStatus eq 1")).Value);
        }
    }
}
