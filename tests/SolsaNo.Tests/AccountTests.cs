/*
 * Drives the phone app end to end against a seeded test server and checks both what the app prints
 * and what the server stores. Each test starts its own server from Seed and signs up a fresh user
 * with a script. It then changes that user's record directly in the server store with Set, so it
 * can skip screens it is not testing. The phone data folder returned by SignUp is passed to later
 * runs, so they carry on from the same phone state. Scripts are newline-separated commands, and
 * the output echoes each one as "> command" followed by the screen it produced; After cuts out
 * that screen for the assertions. The last test bypasses the phone and calls the server's HTTP
 * endpoints directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolsaNo.Server;
using Xunit;

namespace SolsaNo.Tests
{
    /// <summary>
    /// Every test opens its own server with await using and disposes it at the end, so no records
    /// carry over between tests.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// This is the Id of the first seeded mentor and of the seeded user with code MARIA.
        /// Setting a user's MyMentorId to it links that user to this mentor.
        /// </summary>
        const string MariaId = "00000000-0000-0000-0000-0000000000a1";

        // Maria is a mentor whose subscription runs; Olga's ran out in 2020.
        const string Seed = @"{
  ""topLevelUseCategories"": [
    { ""Id"": ""00000000-0000-0000-0000-000000000201"", ""Name"": ""All Uses"", ""Type"": 0 },
    { ""Id"": ""00000000-0000-0000-0000-000000000202"", ""Name"": ""Cleaning, Garden & Pets"", ""Type"": 1 } ],
  ""faqs"": [ { ""Id"": ""00000000-0000-0000-0000-000000000401"", ""Name"": ""Getting started"", ""Order"": 1,
    ""Questions"": [ { ""Question"": ""How do I find an oil?"", ""Answer"": ""Open the Oils tab."" } ] } ],
  ""mentors"": [
    { ""Id"": ""00000000-0000-0000-0000-0000000000a1"", ""FirstName"": ""Maria"", ""LastName"": ""Sample"", ""MentorName"": ""Maria Sample"",
      ""MentorEmail"": ""maria@example.com"", ""MentorPhoneNumber"": ""555-0100"", ""MentorCode"": ""MARIA"", ""IsMentor"": true,
      ""MentorSubscriptionExpirationDate"": ""2099-01-01T00:00:00+00:00"" },
    { ""Id"": ""00000000-0000-0000-0000-0000000000a2"", ""FirstName"": ""Olga"", ""LastName"": ""Old"", ""MentorName"": ""Olga Old"",
      ""MentorCode"": ""OLGA"", ""IsMentor"": true, ""MentorSubscriptionExpirationDate"": ""2020-01-01T00:00:00+00:00"" } ],
  ""users"": [
    { ""Id"": ""00000000-0000-0000-0000-0000000000a1"", ""LoginEmail"": ""maria@example.com"", ""Password"": ""pw"", ""FirstName"": ""Maria"",
      ""LastName"": ""Sample"", ""MentorCode"": ""MARIA"", ""IsMentor"": true },
    { ""Id"": ""00000000-0000-0000-0000-0000000000a2"", ""LoginEmail"": ""olga@example.com"", ""Password"": ""pw"", ""FirstName"": ""Olga"",
      ""LastName"": ""Old"", ""MentorCode"": ""OLGA"", ""IsMentor"": true } ]
}";

        /// <summary>
        /// A format string with {0} for the login e-mail. The password secret is typed again in the
        /// settings test, and the first name Ann shows up on the onboarding mentor card.
        /// </summary>
        const string SignUpScript = "type tbEmail {0}\ntype tbPassword secret\ntype tbFirstName Ann\ntype tbLastname Lee\ntap tbiSave\n";

        /// <summary>
        /// Signs up on the phone, leaves the onboarding, and sets the test's own flags on the server's user.
        /// </summary>
        static (string data, JObject user) SignUp(ServerHost server, object flags = null)
        {
            // Each sign-up gets its own phone data folder, and later runs given the same folder
            // carry on from here.
            var data = PhoneRun.NewDataDir();
            // A random 32-digit hex name (Guid format N) keeps each sign-up's e-mail distinct,
            // which UserOf needs in order to find exactly one record.
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            PhoneRun.Run(server.Url, data, string.Format(SignUpScript, email) + "back\nquit\n");
            var user = UserOf(server, email);
            // The flags are written to the server record after the phone run has ended, so the app
            // sees them only on a later run or after a content push.
            Set(server, user, flags);
            return (data, user);
        }

        static JObject UserOf(ServerHost server, string email)
        {
            // Runs under the store's lock because the server may change the collection at the same
            // time, as in the onboarding test, which polls during sign-up. SingleOrDefault gives
            // null before the account exists and throws if two users share the e-mail. Callers
            // read fields of the returned object after later phone runs and expect to see the
            // server's changes there.
            lock (server.Store.Lock)
                return server.Store["users"].SingleOrDefault(u => (string)u["LoginEmail"] == email);
        }

        static void Set(ServerHost server, JObject record, object flags)
        {
            // Null flags change nothing. Otherwise each property of the anonymous object
            // overwrites the field with the same name; for example, new { IsSubscribed = true }
            // sets record["IsSubscribed"] to true.
            if (flags != null)
                lock (server.Store.Lock)
                    foreach (var property in JObject.FromObject(flags).Properties())
                        record[property.Name] = property.Value;
        }

        /// <summary>
        /// The screen printed after the first line of the script that starts with <paramref name="command"/>.
        /// </summary>
        static string After(string output, string command)
        {
            // Matches the first echo that starts with the command, so a longer command with the
            // same start also matches. A repeated command such as menu always gives its first
            // screen, which is why later visits are found with LastIndexOf.
            var start = output.IndexOf("> " + command, StringComparison.Ordinal);
            Assert.True(start >= 0, $"no '{command}' in:\n{output}");
            // The slice ends at the next echo. For output made of "> tab 5", a screen line and ">
            // tap Edit", it returns only the first two lines; if there is no later echo, it runs
            // to the end of the output.
            var end = output.IndexOf("\n> ", start + 2, StringComparison.Ordinal);
            return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
        }

        static string Photo()
        {
            // Path.Combine with one argument returns it unchanged, so the file is written beside
            // the new data folder, named after it plus -photo.png.
            var path = Path.Combine(PhoneRun.NewDataDir() + "-photo.png");
            // The profile test downloads the uploaded picture and compares it with these same
            // bytes.
            File.WriteAllBytes(path, new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            return path;
        }

        [Fact]
        public async Task HomeTab_ChatMeReachesTheMentor_AndAMentorChangesTheirCode()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            // These flags connect the new user to MariaId and make them a mentor with code ANN1,
            // without going through the connect screens.
            var (data, user) = SignUp(server, new { IsConnectedToMentor = true, MyMentorId = MariaId, IsMentor = true, MentorCode = "ANN1" });

            // Chat Me! is answered with Email, which should open an e-mail to the mentor's seeded
            // address. Change My Code is tried while the user has no subscription.
            var output = PhoneRun.Run(server.Url, data, "tap mentorBar\ntap Chat Me!\nanswer Email\ntap Change My Code\ntap Close\nquit\n");
            Assert.Contains("ANN1  #lblMentorCode", output);
            Assert.Contains("Hey it's me, Maria!", After(output, "tap mentorBar"));
            Assert.Contains("[email] to maria@example.com", After(output, "answer Email"));
            Assert.Contains("Creating a mentor code requires a mentor subscription", After(output, "tap Change My Code"));

            // Subscribes the user on the server between runs; the second run has to read the new
            // state.
            Set(server, user, new { IsSubscribed = true });
            // MARIA is the seeded mentor's code, so the first change is refused; answer OK
            // dismisses that message before ANN2 is tried.
            output = PhoneRun.Run(server.Url, data, "menu\ntap btnReferral\nback\ntap Change My Code\nanswer MARIA\nanswer OK\ntap Change My Code\nanswer ANN2\n" +
                "menu\ntap btnReferral\nquit\n");
            Assert.Contains("That mentor code is taken.", After(output, "answer MARIA"));
            Assert.Contains("ANN2  #lblMentorCode", After(output, "answer ANN2"));
            // user is the server's record, so this checks that the new code reached the server,
            // not just the screen.
            Assert.Equal("ANN2", (string)user["MentorCode"]);
            Assert.Contains("connect?m=ANN1", After(output, "tap btnReferral"));
            // After finds only the first referral visit, which still shows ANN1; the last echo
            // marks the visit made after the change.
            Assert.Contains("connect?m=ANN2", output.Substring(output.LastIndexOf("> tap btnReferral")));
        }

        [Fact]
        public async Task Profile_EditsFieldsPhotoAndSharingMessage_SavedWithPutUsers()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var (data, user) = SignUp(server, new { IsMentor = true });

            // The photo line names the picture file used by the following tap on ivProfilePicture,
            // which is expected to open the photo editor.
            var output = PhoneRun.Run(server.Url, data, $"tab 5\ntap Edit\ntype tbCity Austin\nphoto {Photo()}\ntap ivProfilePicture\n" +
                "tap btnChangeShareMessage\ntap tbiEdit\ntype editor Join me!\ntap btnSave\nback\ntap tbiSave\nquit\n");

            Assert.Contains("== ShowProfilePage", After(output, "tab 5"));
            Assert.Contains("EDIT PHOTO", After(output, "tap ivProfilePicture"));
            Assert.Contains("Hey! This is an awesome Essential Oil app", After(output, "tap btnChangeShareMessage"));
            Assert.Contains("Join me!  #lblShareMessage", After(output, "tap btnSave"));
            Assert.Contains("Austin  #lblCity", After(output, "tap tbiSave"));
            Assert.Equal("Austin", (string)user["City"]);
            // The share message is stored nested under UserPreference, not as a top-level field.
            Assert.Equal("Join me!", (string)user["UserPreference"]["ShareMessage"]);
            using var http = new HttpClient();
            // Fetches the picture from the URI saved on the record and compares it byte for byte
            // with what Photo wrote.
            Assert.Equal(new byte[] { 137, 80, 78, 71, 1, 2, 3 }, await http.GetByteArrayAsync((string)user["PictureUri"]));
        }

        [Fact]
        public async Task ConnectToMentor_ByCodeByPromptAndByLink_ExpiredMentorRefused()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var (data, user) = SignUp(server);

            // The first search uses OLGA, whose seeded subscription date has passed, so connecting
            // is refused. The second search types the code in lower case and still finds MARIA,
            // and answer Yes confirms the connection.
            var output = PhoneRun.Run(server.Url, data, "tap mentorBar\ntype tbMentorCode OLGA\ntap Search\ntap btnConnect\nanswer OK\n" +
                "type tbMentorCode maria\ntap Search\ntap btnConnect\nanswer Yes\ntab 4\nmenu\nquit\n");
            // After returns the first connect attempt, which is the refused one.
            Assert.Contains("OLGA's subscription has expired", After(output, "tap btnConnect"));
            Assert.Contains("Maria Sample  #lblMentorName", After(output, "tab 4"));
            Assert.Contains("[Maria Sample]  #btnMentorContact", After(output, "menu"));
            Assert.Equal(MariaId, (string)user["MyMentorId"]);
            // A successful connect is also expected to add a contacts record owned by the mentor
            // and pointing at the new user.
            lock (server.Store.Lock)
                Assert.Contains(server.Store["contacts"], c => (string)c["OwnerId"] == MariaId && (string)c["UserId"] == (string)user["Id"]);

            // The second run opens a link with no m parameter, so the app is expected to ask for a
            // code instead, and OLGA is typed there.
            output = PhoneRun.Run(server.Url, data, "tab 5\ntap Edit\ntap btnChangeMentor\nanswer MARIA\nanswer OK\n" +
                "open https://link.solsano.example/connect\ntype Enter Code Here OLGA\ntap Login!\nanswer OK\nquit\n");
            Assert.Contains("Your current mentor is Maria Sample.", After(output, "tap btnChangeMentor"));
            Assert.Contains("You are already connected to Maria Sample", After(output, "answer MARIA"));
            Assert.Contains("Something went wrong retrieving your mentor's code.", After(output, "open"));
            Assert.Contains("You are now connected to Olga.", After(output, "tap Login!"));
        }

        [Fact]
        public async Task Onboarding_InterestsThenAMentorsPhotoThenTheTutorial()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            // The user becomes a mentor as soon as the account exists; a content push brings that to the phone.
            var mentor = Task.Run(async () =>
            {
                JObject user;
                // Polls every 10 ms for up to one minute, because the record exists only once the
                // phone's sign-up has reached the server.
                var deadline = DateTime.Now.AddMinutes(1);
                while ((user = UserOf(server, email)) == null && DateTime.Now < deadline)
                    await Task.Delay(10);
                // If the record never appears, user is still null and Set throws, so awaiting this
                // task fails the test.
                Set(server, user, new { IsMentor = true });
                return user;
            });

            // intent push 5 now delivers the content push that brings IsMentor to the phone. item
            // 2 picks the second interest.
            var output = PhoneRun.Run(server.Url, PhoneRun.NewDataDir(), string.Format(SignUpScript, email) +
                $"intent push 5 now\nitem 2\ntap Save & Continue\ntap Upload Photo\nphoto {Photo()}\ntap Choose From Gallery\n" +
                "tap Save & Continue\ntap View Tutorial\ntap btnNext\ntap btnNext\ntap btnNext\ntap btnNext\ntap btnFinishTutorial\ntap Skip Tutorial\nquit\n");
            // Awaited only after the run, so a failure in the poller still surfaces; saved is the
            // record the poller found.
            var saved = await mentor;

            Assert.Contains("What are you interested in?", After(output, "tap tbiSave"));
            Assert.Contains("Upload Your Photo!", After(output, "tap Save & Continue"));
            Assert.Contains("Hey it's me, Ann!", After(output, "tap Choose From Gallery"));
            // Searched in the whole output, because the Let's Go! button shows on a later slide
            // than the one the first btnNext leads to.
            Assert.Contains("[Let's Go!]  #btnFinishTutorial", output);
            Assert.Contains("Learn More!", After(output, "tap btnFinishTutorial"));
            Assert.Contains("== HomePage", After(output, "tap Skip Tutorial"));
            // The seed lists Cleaning, Garden & Pets second among the top-level categories, which
            // matches item 2.
            Assert.Equal("Cleaning, Garden & Pets", (string)saved["UserInterests"][0]["UseCategoryName"]);
            // The uploaded photo is expected to be served by the test server itself.
            Assert.StartsWith(server.Url, (string)saved["PictureUri"]);
        }

        [Fact]
        public async Task SideMenu_ReachesProfileMentorSettingsReferralAndContactUs()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var (data, _) = SignUp(server, new { IsConnectedToMentor = true, MyMentorId = MariaId, IsMentor = true, MentorCode = "ANN1" });

            // Each destination is reached by opening the side menu again first.
            var output = PhoneRun.Run(server.Url, data, "menu\ntap viewUserProfile\nmenu\ntap btnMentorContact\ntap Cancel\n" +
                "menu\ntap btnSettings\nback\nmenu\ntap btnReferral\nback\nmenu\ntap btnContactUs\nquit\n");
            // The first menu screen is expected to show the user's own mentor code.
            Assert.Contains("Mentor Code: ANN1", After(output, "menu"));
            Assert.Contains("== ShowProfilePage", After(output, "tap viewUserProfile"));
            Assert.Contains("Hey it's me, Maria!", After(output, "tap btnMentorContact"));
            Assert.Contains("== SettingsPage", After(output, "tap btnSettings"));
            Assert.Contains("== ReferralHomePage", After(output, "tap btnReferral"));
            Assert.Contains("== ContactUsPage", After(output, "tap btnContactUs"));
        }

        [Fact]
        public async Task Referral_ShowsLinkAndCredits_SharesAndWalksTheTutorial()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var (data, user) = SignUp(server, new { IsMentor = true, MentorCode = "ANN1" });
            // Adds a referred friend: a mentor whose MyMentorId is the new user's Id. The single
            // share credit checked below comes from this record.
            lock (server.Store.Lock)
                server.Store.Save("users", new JObject { ["LoginEmail"] = "friend@example.com", ["MyMentorId"] = user["Id"], ["IsMentor"] = true });

            var output = PhoneRun.Run(server.Url, data, "menu\ntap btnReferral\ntap Share\ntap View Details\ntap btnNext\n" +
                "tap btnBack\ntap btnNext\ntap btnNext\ntap btnNext\nquit\n");
            var home = After(output, "tap btnReferral");
            Assert.Contains("https://link.solsano.example/connect?m=ANN1", home);
            // The word boundary after 1 stops a count such as 10 from matching.
            Assert.Matches(@"Number of share credits:\s+1\b", home);
            Assert.Contains("[share] Hey! This is an awesome Essential Oil app", After(output, "tap Share"));
            Assert.Contains("Anytime 5 of your friends", After(output, "tap View Details"));
            // After gives the first btnNext, which shows the second details page; btnBack then
            // returns to the first page.
            Assert.Contains("2 credits just because.", After(output, "tap btnNext"));
            Assert.Contains("Anytime 5 of your friends", After(output, "tap btnBack"));
            // The 40 characters before the last echo hold the end of the page shown before the
            // final Next, where the button reads Done. That Next then returns to ReferralHomePage.
            Assert.Contains("[Done]", output.Substring(output.LastIndexOf("> tap btnNext") - 40));
            Assert.Contains("== ReferralHomePage", output.Substring(output.LastIndexOf("> tap btnNext")));
        }

        [Fact]
        public async Task Settings_ChangesPassword_SwitchesChat_ShowsTheTutorial()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var (data, user) = SignUp(server);

            // The first attempt types different values into tbNewPassword and tbVerifyNewPassword.
            // After answer OK, only the verify field is retyped, and the current password is the
            // one SignUpScript set.
            var output = PhoneRun.Run(server.Url, data, "menu\ntap btnSettings\ntap Change Password\ntype tbCurrentPassword secret\n" +
                "type tbNewPassword new1\ntype tbVerifyNewPassword new2\ntap btnChange\nanswer OK\ntype tbVerifyNewPassword new1\n" +
                "tap btnChange\nanswer OK\ntap swChat\ntap View Tutorial\nquit\n");
            // After gives the first btnChange, which is the mismatch; LastIndexOf gives the
            // second, successful one.
            Assert.Contains("The new passwords do not match.", After(output, "tap btnChange"));
            Assert.Contains("Your password has been changed.", output.Substring(output.LastIndexOf("> tap btnChange")));
            Assert.Equal("new1", (string)user["Password"]);
            Assert.Contains("(switch on)  #swChat", After(output, "tap swChat"));
            Assert.Contains("== SlideShowPage", After(output, "tap View Tutorial"));
        }

        [Fact]
        public async Task ContactUs_ShowsFaqsAndLegalPages_AndWritesToUs()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            var (data, _) = SignUp(server);

            // item 1 is expected to open the first seeded FAQ question and show its answer.
            var output = PhoneRun.Run(server.Url, data, "menu\ntap btnContactUs\ntap Email Us\nitem 1\nanswer OK\ntap Privacy Policy\nback\ntap Terms of Use\nquit\n");
            Assert.Contains("1. How do I find an oil?", After(output, "tap btnContactUs"));
            Assert.Contains("[email] to howdy@solsano.example", After(output, "tap Email Us"));
            Assert.Contains("Open the Oils tab.", After(output, "item 1"));
            Assert.Contains("Last updated June 1, 2018", After(output, "tap Privacy Policy"));
            Assert.Contains("== TermsOfUsePage", After(output, "tap Terms of Use"));
        }

        static async Task<HttpClient> SignedIn(ServerHost server, string email)
        {
            var http = new HttpClient { BaseAddress = new Uri(server.Url) };
            // Posting credentials to /users creates the account, which the test then finds with
            // UserOf. The response is JSON, and its access_token becomes the bearer header for
            // every later call on this client.
            var token = await (await http.PostAsync("/users", Json(new { LoginEmail = email, Password = "pw" }))).Content.ReadAsStringAsync();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)JObject.Parse(token)["access_token"]);
            return http;
        }

        static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        [Fact]
        public async Task Server_CodesNeedASubscriptionAndAreUnique_ConnectNeedsACurrentMentor_ProfileKeepsServerFields_CreditsCountMentors()
        {
            await using var server = await PhoneRun.StartServer(Seed);
            using var http = await SignedIn(server, "anna@example.com");
            var user = UserOf(server, "anna@example.com");
            var id = (string)user["Id"];

            // The order matters: without a subscription the server answers Forbidden, so the
            // Conflict and BadRequest cases can only be reached after IsSubscribed is set.
            Task<HttpResponseMessage> Code(string code) => http.PutAsync("/users/MentorCode", Json(new { UserId = id, MentorCode = code }));
            Assert.Equal(HttpStatusCode.Forbidden, (await Code("ANNA")).StatusCode);
            Set(server, user, new { IsSubscribed = true });
            // ma ria is expected to clash with the seeded MARIA, so codes are compared without
            // regard to case or the space.
            Assert.Equal(HttpStatusCode.Conflict, (await Code("ma ria")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Code("AN")).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await Code("ANNA")).StatusCode);

            Task<HttpResponseMessage> Connect(string code) => http.PostAsync("/mentors/connect", Json(new { UserId = id, MentorCode = code }));
            // OLGA exists but its subscription date has passed, which gives BadRequest; an unknown
            // code gives NotFound.
            Assert.Equal(HttpStatusCode.BadRequest, (await Connect("OLGA")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Connect("NOBODY")).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await Connect("MARIA")).StatusCode);

            // The response is not checked. The assertions below show that the server took only
            // FirstName and kept its own IsMentor, MentorCode and MyMentorId.
            await http.PutAsync("/users", Json(new { FirstName = "Anna", IsMentor = true, MentorCode = "X", MyMentorId = Guid.Empty }));
            Assert.Equal("Anna", (string)user["FirstName"]);
            // NotEqual(true) accepts both false and a missing field.
            Assert.NotEqual(true, (bool?)user["IsMentor"]);
            Assert.Equal("ANNA", (string)user["MentorCode"]);
            Assert.Equal(MariaId, (string)user["MyMentorId"]);

            // Credits are read for the mentor the user has just connected to.
            async Task<JObject> Credits() => JObject.Parse(await http.GetStringAsync($"/ReferralCredits?userId={MariaId}"));
            Assert.Equal(2, (int)(await Credits())["CreditsCount"]);
            Set(server, user, new { IsMentor = true });
            var credits = await Credits();
            // Making the connected user a mentor should raise CreditsCount from 2 to 3 and add one
            // share credit, with no free months yet.
            Assert.Equal(new[] { 3, 0, 1 }, new[] { (int)credits["CreditsCount"], (int)credits["FreeMonths"], (int)credits["ShareCreditCount"] });
        }
    }
}
