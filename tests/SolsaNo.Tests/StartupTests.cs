using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using SolsaNo.Helpers;
using SolsaNo.Server;
using Xunit;

namespace SolsaNo.Tests
{
    /// <summary>
    /// The app's start on the phone stand-in against the server stand-in: sign-up, main page, restart, sync, log out, links.
    /// </summary>
    public class StartupTests : IAsyncLifetime
    {
        /// <summary>
        /// Gives the server one oil so a first sync has content to download.
        /// </summary>
        const string Seed = @"{ ""oils"": [ { ""Id"": ""2a6f0c1e-1b1a-4c55-9a30-000000000301"", ""Name"": ""Lavender"" } ] }";

        // Back closes the onboarding a new user may be shown first.
        const string SignUp = "type tbEmail ann@example.com\ntype tbPassword secret\ntype tbFirstName Ann\ntype tbLastname Lee\ntap tbiSave\nback\n";

        ServerHost server;
        /// <summary>
        /// Assigned when xUnit builds the instance, and xUnit builds a new instance for each test,
        /// so no test sees another's files.
        /// </summary>
        readonly string data = PhoneRun.NewDataDir();

        public async Task InitializeAsync() => server = await PhoneRun.StartServer(Seed);

        public async Task DisposeAsync()
        {
            await server.DisposeAsync();
            if (Directory.Exists(data))
                Directory.Delete(data, true);
        }

        /// <summary>
        /// Appends quit so every run ends after its script.
        /// </summary>
        string Phone(string script, params string[] args) => PhoneRun.Run(server.Url, data, script + "quit\n", args);

        [Fact]
        public void FirstStartSignsUpAndShowsTheMainPageWithFiveTabsHomeFirst()
        {
            // Tab 6 is asked for on purpose, to show there is no sixth tab.
            var screens = Phone(SignUp + "tab 1\ntab 2\ntab 4\ntab 5\ntab 6\nmenu\n");

            Assert.StartsWith("== SignupPageOld", screens);
            // The "> command\n== Page" form pins which screen followed which command.
            Assert.Contains("> back\n== HomePage", screens);
            Assert.Contains("> tab 1\n== OilHomePage", screens);
            Assert.Contains("> tab 2\n== RecipesHomePage", screens);
            Assert.Contains("> tab 4\n== ContactListPage", screens);
            Assert.Contains("> tab 5\n== ShowProfilePage", screens);
            Assert.Contains("?? no tab 6", screens);
            Assert.Contains("Ann Lee  #viewUserProfile", screens);
            Assert.Contains(server.Store["users"], u => (string)u["LoginEmail"] == "ann@example.com");
        }

        [Fact]
        public void RestartKeepsTheUserSignedInAndSyncsWhatChanged()
        {
            Phone(SignUp);
            // Added after the first run, so only a later sync can bring it to the phone.
            server.Store.Save("oils", new JObject { ["Id"] = Guid.NewGuid(), ["Name"] = "Frankincense" });

            // An empty script just starts the app again and quits.
            var screens = Phone("");

            Assert.Contains("== HomePage", screens);
            Assert.DoesNotContain("SignupPageOld", screens);
            // The new oil in the local file shows the restart synced only what changed after
            // sign-up.
            Assert.Contains("Frankincense", File.ReadAllText(Path.Combine(data, "Oil.filedb")));
        }

        [Fact]
        public void AFailedSyncShowsTheDownloadAlert()
        {
            Phone(SignUp);

            // The same data folder keeps the user signed in, but the URL points at a local port
            // where no server was started, so the sync fails.
            var screens = PhoneRun.Run($"http://127.0.0.1:{PhoneRun.FreePort()}", data, "quit\n");

            Assert.Contains("!! Ooops! Something went wrong when downloading minenix contents.", screens);
        }

        [Fact]
        public void LogOutAsksThenClearsTheUserAndShowsSignUp()
        {
            var screens = Phone(SignUp + "menu\ntap btnLogOut\nanswer Log Out\n");

            Assert.Contains("!! Log Out Are you sure you want to log out?", screens);
            Assert.Contains("> answer Log Out\n== SignupPageOld", screens);
            // Logging out removes the stored oil file as well as the user.
            Assert.False(File.Exists(Path.Combine(data, "Oil.filedb")));
            // A further start lands on sign-up, so the cleared user stays cleared.
            Assert.Contains("== SignupPageOld", Phone(""));
        }

        [Fact]
        public void ALaunchArgumentReachesItsHandler()
        {
            Phone(SignUp);

            // The payload holds an "&" to check it survives being packed into the launch URI.
            var screens = Phone("", "--uri", LaunchArgumentsFactory.Create(PushType.Message, payload: "Welcome back & enjoy"));

            Assert.Contains("!! Welcome back & enjoy [OK]", screens);
        }
    }
}
