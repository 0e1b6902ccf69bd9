/*
 * Drives the phone app through text scripts against a test server to check the contacts tab,
 * adding and editing contacts, groups and the connect toast, then calls the server's contact
 * endpoints directly to check per-owner rules. Each test starts its own server with await using,
 * so the server is disposed when the test ends. The output of PhoneRun.Run is split on "\n> ", and
 * each screen is found by the command text it starts with. Every read or write of server.Store
 * here happens under server.Store.Lock. The last test checks Contact.DeepClone without a server.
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
    public class ContactTests
    {
        /// <summary>
        /// The {0} takes the email, filled in by string.Format in SignUp; each line is one phone
        /// command, and the final quit ends the run.
        /// </summary>
        const string SignUpScript = "type tbEmail {0}\ntype tbPassword secret1\ntype tbFirstName Owen\ntype tbLastname Owner\ntap Save\nquit\n";

        /// <summary>
        /// Signs up on the phone; the test's own data then sets the user's flags on the server.
        /// </summary>
        static (string data, JObject user) SignUp(ServerHost server, bool subscribed = false, bool mentor = false)
        {
            // Each call takes a new data directory from PhoneRun.NewDataDir; the contacts tab test
            // signs up two users this way on one server.
            var data = PhoneRun.NewDataDir();
            // A GUID in "N" form (32 hex digits, no dashes) makes the email unique, so the Single
            // lookup below matches exactly one user even with several sign-ups on one server.
            var email = Guid.NewGuid().ToString("N") + "@example.com";
            PhoneRun.Run(server.Url, data, string.Format(SignUpScript, email));
            lock (server.Store.Lock)
            {
                // Single throws if the sign-up script left no user with this email, so a failed
                // sign-up fails the test here.
                var user = server.Store["users"].Single(u => (string)u["LoginEmail"] == email);
                // The flags are set after sign-up, under the same lock, to give the user the
                // subscription or mentor state the test needs; both default to false.
                user["IsSubscribed"] = subscribed;
                user["IsMentor"] = mentor;
                return (data, user);
            }
        }

        /// <summary>
        /// Saves a contact straight into the server's store without the phone: the anonymous object
        /// becomes a JObject, then OwnerId is copied from the owner's Id and DateCreated is set to
        /// the current UTC time. The record that Save returns is handed back, and the edit test
        /// reads its Id.
        /// </summary>
        static JObject AddContact(ServerHost server, JObject owner, object contact)
        {
            var record = JObject.FromObject(contact);
            record["OwnerId"] = owner["Id"];
            record["DateCreated"] = DateTimeOffset.UtcNow;
            lock (server.Store.Lock)
                return server.Store.Save("contacts", record);
        }

        /// <summary>
        /// Looks up a stored contact by first name: null when none exists (used to check hidden or
        /// skipped contacts), and an exception from SingleOrDefault when two share the name.
        /// </summary>
        static JObject StoredContact(ServerHost server, string firstName)
        {
            lock (server.Store.Lock)
                return server.Store["contacts"].SingleOrDefault(c => (string)c["FirstName"] == firstName);
        }

        [Fact]
        public async Task ContactsTab_GroupsByLetter_Searches_KeepsTheMentorApart()
        {
            await using var server = await PhoneRun.StartServer();
            // A first, unsubscribed user opening tab 4 gets the upgrade prompt instead of a list.
            var (emptyData, _) = SignUp(server);
            Assert.Contains("Upgrade to Manage Business Contacts", PhoneRun.Run(server.Url, emptyData, "tab 4\nquit\n"));

            // The second user is subscribed and linked to a mentor record; the mentor is also
            // saved as one of this user's contacts through UserId, and the tab must show it only
            // under My Mentor.
            var (data, user) = SignUp(server, subscribed: true);
            var mentorId = Guid.NewGuid();
            lock (server.Store.Lock)
            {
                server.Store.Save("mentors", new JObject { ["Id"] = mentorId, ["FirstName"] = "Mia", ["LastName"] = "Mentor", ["IsMentor"] = true });
                user["MyMentorId"] = mentorId;
                user["IsConnectedToMentor"] = true;
            }
            AddContact(server, user, new { FirstName = "Bob", LastName = "Young" });
            AddContact(server, user, new { FirstName = "anna", LastName = "Smith" });
            AddContact(server, user, new { FirstName = "Alex", LastName = "Brown" });
            AddContact(server, user, new { FirstName = "Mia", LastName = "Mentor", UserId = mentorId });

            // Pull to refresh, the search and the tap on the mentor row each get their own screen
            // in the output.
            var screens = PhoneRun.Run(server.Url, data, "tab 4\ntap (pull to refresh)\ntype sbSearch ann\ntap grMentor\nquit\n").Split("\n> ");
            var all = screens.Single(s => s.StartsWith("tab 4"));
            // The regex pins the grouping: the A header lists Alex Brown before anna Smith, so the
            // lowercase name groups and sorts with the capitals, and the B header follows with Bob
            // Young.
            Assert.Matches(@"-- A\s+\d+\. Alex Brown[^\n]*\n\s+\d+\. anna Smith[^\n]*\n\s+-- B\s+\d+\. Bob Young", all);
            Assert.Contains("My Mentor:", all);
            // The mentor's card must not appear as an ordinary name row, and the prompt for users
            // without a mentor must be absent.
            Assert.DoesNotContain("Mia Mentor  #lblName", all);
            Assert.DoesNotContain("Where's Your Team?", all);
            Assert.Contains("Bob Young", screens.Single(s => s.StartsWith("tap (pull")));
            // Searching "ann" keeps anna Smith and drops Alex Brown.
            var search = screens.Single(s => s.StartsWith("type sbSearch"));
            Assert.Contains("anna Smith", search);
            Assert.DoesNotContain("Alex Brown", search);
            Assert.Contains("== ViewContactPage", screens.Single(s => s.StartsWith("tap grMentor")));
        }

        [Fact]
        public async Task AddContact_Manually_WithMentorCode_AndFromThePhone_BehindTheirGates()
        {
            await using var server = await PhoneRun.StartServer();
            var (data, user) = SignUp(server);
            // While the user is unsubscribed, both the manual add and the add from the phone are
            // refused with an alert; answer OK dismisses the first one.
            var refused = PhoneRun.Run(server.Url, data, "tab 4\ntap Add\nanswer Manually\nanswer OK\ntap Add\nanswer From phone\nquit\n");
            // Splitting on the alert title gives one more piece than there are occurrences, so
            // three pieces mean the alert showed twice.
            Assert.Equal(2, refused.Split("Mentor Subscription Required").Length - 1);
            Assert.DoesNotContain("== EditContactPage", refused);
            Assert.DoesNotContain("== SelectLocalContactPage", refused);

            // The same user then becomes subscriber and mentor, and another user with a mentor
            // code and a phone number is saved for the code lookup.
            lock (server.Store.Lock)
            {
                user["IsSubscribed"] = true;
                user["IsMentor"] = true;
                server.Store.Save("users", new JObject { ["LoginEmail"] = "mia@example.com", ["FirstName"] = "Mia", ["LastName"] = "Code", ["MentorCode"] = "MIA 42", ["CustomerPhoneNumber"] = "555-4242" });
            }
            // contacts.json in the phone's data directory supplies the phone's own address book
            // for the From phone import: one contact with a number, one with base64 picture bytes,
            // and one that is left unpicked.
            File.WriteAllText(Path.Combine(data, "contacts.json"), JsonConvert.SerializeObject(new object[]
            {
                new { FirstName = "Zoe", LastName = "Phone", PhoneNumbers = new[] { new { Number = "555-0101" } } },
                new { FirstName = "Yan", LastName = "Picture", PictureStream = Convert.ToBase64String(new byte[] { 0xFF, 0xD8, 1, 2 }) },
                new { FirstName = "Xia", LastName = "Skipped" },
            }));

            // The script adds a contact manually, finds a mentor by code (typed as "mia42" for the
            // stored "MIA 42"), tries an unknown code, then imports two picked phone contacts.
            var screens = PhoneRun.Run(server.Url, data, string.Join("\n",
                "tab 4", "tap Add", "answer Manually", "type tbFirstName Carl", "type tbLastName Hand", "tap Save",
                "tap Add", "answer With Mentor Code", "answer mia42", "back",
                "tap Add", "answer With Mentor Code", "answer nobody",
                "answer OK", "tap Add", "answer From phone", "item 2", "item 3", "tap Import", "quit")).Split("\n> ");

            Assert.Contains("Carl Hand", screens.Single(s => s.StartsWith("tap Save")));
            // The manually added contact is stored with the signed-up user as its owner.
            Assert.Equal(user["Id"], StoredContact(server, "Carl")["OwnerId"]);
            // The code lookup opens the mentor's card with the mentor user's name and phone
            // number.
            var mentorCard = screens.Single(s => s.StartsWith("answer mia42"));
            Assert.Contains("== ViewContactPage", mentorCard);
            Assert.Contains("Mia Code", mentorCard);
            Assert.Contains("555-4242", mentorCard);
            Assert.Contains("Mentor Not Found", screens.Single(s => s.StartsWith("answer nobody")));
            Assert.Contains("Zoe", screens.Single(s => s.StartsWith("answer From phone")));
            var list = screens.Single(s => s.StartsWith("tap Import"));
            Assert.Contains("== ContactListPage", list);
            Assert.Contains("Yan Picture", list);
            Assert.Contains("Zoe Phone", list);
            // Xia was not picked, so no contact named Xia is stored.
            Assert.Null(StoredContact(server, "Xia"));
            Assert.Equal("555-0101", (string)StoredContact(server, "Zoe")["PhoneNumbers"][0]["Number"]);
            using var http = new HttpClient();
            // The uploaded picture is served back at the stored PictureUri, byte for byte.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2 }, await http.GetByteArrayAsync((string)StoredContact(server, "Yan")["PictureUri"]));
        }

        [Fact]
        public async Task ViewContact_CallsTextsMailsMaps_AndHides()
        {
            await using var server = await PhoneRun.StartServer();
            var (data, user) = SignUp(server);
            AddContact(server, user, new
            {
                FirstName = "Anna", LastName = "Smith",
                PhoneNumbers = new[] { new { Number = "555-0100" } },
                EmailAddresses = new[] { new { Email = "anna@example.com" } },
                Addresses = new[] { new { Address = "1 Main St" } },
            });

            // Inside the contact view, item 1 is the phone row (answered with Call, then Text),
            // item 2 the email and item 3 the address; each action shows up as a bracketed line in
            // the output.
            var output = PhoneRun.Run(server.Url, data, string.Join("\n",
                "tab 4", "item 1", "item 1", "answer Call", "item 1", "answer Text", "item 2", "item 3", "tap Edit", "back", "tap Hide", "answer Hide", "quit"));

            Assert.Contains("[dial] 555-0100 (Anna Smith)", output);
            Assert.Contains("[sms] 555-0100: ", output);
            Assert.Contains("[email] to anna@example.com", output);
            Assert.Contains("[map] Anna Smith: 1 Main St", output);
            // Edit opens the edit page, and back returns to the view before Hide is confirmed.
            Assert.Contains("== EditContactPage", output.Split("\n> ").Single(s => s.StartsWith("tap Edit")));
            var hidden = output.Split("\n> ").Single(s => s.StartsWith("answer Hide"));
            Assert.Contains("== ContactListPage", hidden);
            // After hiding, the list no longer shows Anna, and the store holds no contact with
            // that first name.
            Assert.DoesNotContain("Anna Smith", hidden);
            Assert.Null(StoredContact(server, "Anna"));
        }

        [Fact]
        public async Task EditContact_SavesNamesRowsAddressAndNote()
        {
            await using var server = await PhoneRun.StartServer();
            var (data, user) = SignUp(server);
            // The contact's Id, taken from the record that AddContact returns, is kept so the
            // contact can be fetched after the phone's edits.
            var id = (Guid)AddContact(server, user, new { FirstName = "Anna", LastName = "Smith", AboutMe = "Loves lavender" })["Id"];

            // The script renames the contact, adds a phone row and an address (Done closes each
            // editor), adds a note, saves, then goes back to the list.
            var screens = PhoneRun.Run(server.Url, data, string.Join("\n",
                "tab 4", "item 1", "tap Edit", "type tbFirstName Annie", "tap Add Phone", "type tbPhoneNumber 555-0199",
                "tap Add Address", "type tbAddress 2 Side St", "tap Done", "tap Add Note", "type tbNote Met at class", "tap Done",
                "tap Save", "back", "quit")).Split("\n> ");

            var view = screens.Single(s => s.StartsWith("tap Save"));
            Assert.Contains("== ViewContactPage", view);
            // The view after saving shows new and untouched fields alike; AboutMe was only ever
            // set on the server.
            foreach (var text in new[] { "Annie Smith", "555-0199", "2 Side St", "Met at class", "Loves lavender" })
                Assert.Contains(text, view);
            Assert.Contains("Annie Smith", screens.Single(s => s.StartsWith("back")));
            JObject stored;
            lock (server.Store.Lock)
                stored = server.Store.Find("contacts", id);
            Assert.Equal("Annie", (string)stored["FirstName"]);
            Assert.Equal("555-0199", (string)stored["PhoneNumbers"][0]["Number"]);
            Assert.Equal("2 Side St", (string)stored["Addresses"][0]["Address"]);
            // Exactly one note is stored, with the typed text.
            Assert.Equal(new[] { "Met at class" }, stored["Notes"].Select(n => (string)n["Note"]));
        }

        [Fact]
        public async Task Groups_CreateViewEditMembersAndDelete()
        {
            await using var server = await PhoneRun.StartServer();
            var (data, user) = SignUp(server);
            AddContact(server, user, new { FirstName = "Anna", LastName = "Smith" });
            AddContact(server, user, new { FirstName = "Bob", LastName = "Young" });

            // The script creates group Team with both contacts, opens it, edits it by toggling
            // item 1 off, opens a member, goes back and deletes the group.
            var screens = PhoneRun.Run(server.Url, data, string.Join("\n",
                "tab 4", "tap Groups", "tap Add", "type tbGroupName Team", "tap Next", "item 1", "item 2", "tap Save",
                "tap Team", "tap Edit", "item 1", "tap Save", "item 1", "back", "tap Delete", "answer Delete", "quit")).Split("\n> ");

            var select = screens.Single(s => s.StartsWith("tap Next"));
            Assert.Contains("== SelectContactGroupMemberPage \"Team\"", select);
            // Two commands start with "tap Save", so First takes the screen after creation (Team
            // under a T header) and Last takes the one after the edit.
            Assert.Matches(@"-- T\s+\d+\. Team", screens.First(s => s.StartsWith("tap Save")));
            var detail = screens.Single(s => s.StartsWith("tap Team"));
            Assert.Contains("Anna Smith", detail);
            Assert.Contains("Bob Young", detail);
            // The edit page shows the existing members checked.
            Assert.Contains("(check x)", screens.Single(s => s.StartsWith("tap Edit")));
            var edited = screens.Where(s => s.StartsWith("tap Save")).Last();
            Assert.DoesNotContain("Anna Smith", edited);
            Assert.Contains("Bob Young", edited);
            // The last "item 1" screen is the member tapped in the group detail, which opens the
            // contact view.
            Assert.Contains("== ViewContactPage", screens.Where(s => s.StartsWith("item 1")).Last());
            Assert.DoesNotContain("Team", screens.Single(s => s.StartsWith("answer Delete")));
            // Deleting removes the group from the store, not just from the list.
            lock (server.Store.Lock)
                Assert.Empty(server.Store["contactGroups"]);
        }

        [Fact]
        public async Task ConnectToast_Show_OpensTheContactWhoConnected()
        {
            await using var server = await PhoneRun.StartServer();
            var (data, user) = SignUp(server);
            // The contact who connected is serialized as the push payload, with the signed-up user
            // as its owner.
            var contact = JsonConvert.SerializeObject(new { Id = Guid.NewGuid(), UserId = Guid.NewGuid(), OwnerId = user["Id"], FirstName = "Pat", LastName = "Newman" });

            // intent push hands the payload to the app after its type number, and toast taps the
            // toast's Show action.
            var output = PhoneRun.Run(server.Url, data, $"intent push 4 {contact}\ntoast\nquit\n");

            Assert.Contains("[toast] Pat Newman just connected to you! [Show]", output);
            var shown = output.Split("\n> ").Single(s => s.StartsWith("toast"));
            Assert.Contains("== ViewContactPage", shown);
            Assert.Contains("Pat Newman", shown);
        }

        // Rules the jobs rest on.

        /// <summary>
        /// Signs up on the server; the test's own data then goes onto the stored user.
        /// </summary>
        static async Task<(HttpClient http, Guid id)> Account(ServerHost server, object data = null)
        {
            var http = new HttpClient { BaseAddress = new Uri(server.Url) };
            var signUp = await http.PostAsync("/users", Json(new { LoginEmail = Guid.NewGuid().ToString("N") + "@example.com", Password = "secret1" }));
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)JObject.Parse(await signUp.Content.ReadAsStringAsync())["access_token"]);
            var id = (Guid)JObject.Parse(await http.GetStringAsync("/users/me"))["Id"];
            lock (server.Store.Lock)
                server.Store.Find("users", id).Merge(JObject.FromObject(data ?? new { }));
            return (http, id);
        }

        /// <summary>
        /// Serializes the value as a UTF-8 application/json body.
        /// </summary>
        static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        /// <summary>
        /// Posts and parses the reply; EnsureSuccessStatusCode throws on a non-success status, so
        /// checks that expect 403 or 404 call PostAsync directly instead.
        /// </summary>
        static async Task<JToken> Post(HttpClient http, string path, object body) =>
            JToken.Parse(await (await http.PostAsync(path, Json(body))).EnsureSuccessStatusCode().Content.ReadAsStringAsync());

        /// <summary>
        /// Asks for the owner's contacts changed since a time. The invariant-culture text of a
        /// DateTimeOffset holds spaces, slashes, colons and a "+" offset, and a raw "+" in a query
        /// can be read as a space, so the text is escaped. That format also drops fractions of a
        /// second.
        /// </summary>
        static async Task<JArray> NewRecords(HttpClient http, Guid ownerId, DateTimeOffset since) =>
            JArray.Parse(await http.GetStringAsync($"/Contacts/newrecords?ownerId={ownerId}&dateTime={Uri.EscapeDataString(since.ToString(System.Globalization.CultureInfo.InvariantCulture))}"));

        [Fact]
        public async Task Server_KeepsContactsPerOwner_SendsChangesSince_AndHiddenStayHidden()
        {
            await using var server = await PhoneRun.StartServer();
            var (ann, annId) = await Account(server);
            var (bob, bobId) = await Account(server);
            var card = await Post(ann, "/Contacts", new { FirstName = "Carl" });
            // Waiting over a second keeps Carl before the cutoff. The value of before is sent
            // without its fraction, so the server sees it up to a second early; with 1100 ms, Carl
            // still lies at least 100 ms before that truncated time, and only Dora comes back.
            await Task.Delay(1100);
            var before = DateTimeOffset.UtcNow;
            await Post(ann, "/Contacts", new { FirstName = "Dora" });

            Assert.Equal(annId, (Guid)card["OwnerId"]);
            Assert.Equal(new[] { "Dora" }, (await NewRecords(ann, annId, before)).Select(c => (string)c["FirstName"]));
            // Bob may neither read Ann's changes nor overwrite Ann's card by posting its Id; both
            // requests get 403.
            Assert.Equal(HttpStatusCode.Forbidden, (await bob.GetAsync($"/Contacts/newrecords?ownerId={annId}&dateTime=")).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await bob.PostAsync("/Contacts", Json(new { Id = card["Id"], FirstName = "Stolen" }))).StatusCode);
            // From MinValue, Bob's own list is still empty, so Ann's contacts don't appear in it.
            Assert.Empty(await NewRecords(bob, bobId, DateTimeOffset.MinValue));

            // Hiding Carl removes him from later change lists and from the userdata download.
            await Post(ann, $"/Contacts/Hide/{card["Id"]}", new { });
            Assert.DoesNotContain("Carl", (await NewRecords(ann, annId, DateTimeOffset.MinValue)).Select(c => (string)c["FirstName"]));
            Assert.DoesNotContain("Carl", await ann.GetStringAsync("/downloads/userdata?dateTime="));
        }

        [Fact]
        public async Task Server_MentorCode_IgnoresSpacesAndCase_AndKeepsOneCardPerUser()
        {
            await using var server = await PhoneRun.StartServer();
            // Mia's stored code is "Mia 42"; her MentorAboutMe and CustomerEmail are expected to
            // become the card's AboutMe and email.
            var (_, miaId) = await Account(server, new { FirstName = "Mia", MentorCode = "Mia 42", MentorAboutMe = "Oils for all", CustomerEmail = "mia@example.com" });
            var (ann, annId) = await Account(server);

            // "mia42" and " MIA 4 2" differ from the stored code in case and spaces, yet both find
            // Mia.
            var card = await Post(ann, "/Contacts/MentorCode", new { OwnerId = annId, MentorCode = "mia42" });
            var again = await Post(ann, "/Contacts/MentorCode", new { OwnerId = annId, MentorCode = " MIA 4 2" });

            Assert.Equal(miaId, (Guid)card["UserId"]);
            Assert.Equal("Oils for all", (string)card["AboutMe"]);
            // The mentor's email on the card is marked as not editable.
            Assert.False((bool)card["EmailAddresses"][0]["Editable"]);
            // The second lookup returns the same card Id and Ann holds one contact, so a repeated
            // code adds no duplicate.
            Assert.Equal(card["Id"], again["Id"]);
            Assert.Single(await NewRecords(ann, annId, DateTimeOffset.MinValue));
            Assert.Equal(HttpStatusCode.NotFound, (await ann.PostAsync("/Contacts/MentorCode", Json(new { OwnerId = annId, MentorCode = "nobody" }))).StatusCode);
        }

        [Fact]
        public async Task Server_KeepsGroupsPerUser_AndDeletesOnlyTheirOwn()
        {
            await using var server = await PhoneRun.StartServer();
            var (ann, _) = await Account(server);
            var (bob, _) = await Account(server);
            var member = Guid.NewGuid();
            // Posting again with the group's Id renames the group and replaces its members with
            // none.
            var group = await Post(ann, "/Contacts/Group", new { Name = "Team", Members = new[] { new { ContactId = member } } });
            var renamed = await Post(ann, "/Contacts/Group", new { Id = group["Id"], Name = "Crew", Members = new object[0] });

            Assert.Equal(group["Id"], renamed["Id"]);
            Assert.Equal(new[] { "Crew" }, JArray.Parse(await ann.GetStringAsync("/Contacts/Group?dateTime=")).Select(g => (string)g["Name"]));
            // Bob sees none of Ann's groups, and his delete of her group gives 404, while Ann's
            // own delete succeeds.
            Assert.Empty(JArray.Parse(await bob.GetStringAsync("/Contacts/Group?dateTime=")));
            Assert.Equal(HttpStatusCode.NotFound, (await bob.DeleteAsync($"/Contacts/Group/{group["Id"]}")).StatusCode);
            Assert.True((await ann.DeleteAsync($"/Contacts/Group/{group["Id"]}")).IsSuccessStatusCode);
            Assert.Empty(JArray.Parse(await ann.GetStringAsync("/Contacts/Group?dateTime=")));
        }

        [Fact]
        public void DeepClone_GivesTheCopyItsOwnLists()
        {
            // The original has one phone number and a counter for its PropertyChanged events.
            var contact = new Models.Contact { FirstName = "Anna" };
            contact.PhoneNumbers.Add(new Models.Contact.ContactPhoneNumber { Number = "555" });
            var phones = contact.PhoneNumbers;
            var raised = 0;
            contact.PropertyChanged += (s, e) => raised++;

            // The clone is then changed; none of this may reach the original.
            var clone = contact.DeepClone();
            clone.PhoneNumbers.Clear();
            clone.FirstName = "Bea";

            // The original keeps its own list instance with its one number, the clone's Notes list
            // is a separate instance, and the original raised no PropertyChanged.
            Assert.Same(phones, contact.PhoneNumbers);
            Assert.Single(contact.PhoneNumbers);
            Assert.NotSame(contact.Notes, clone.Notes);
            Assert.Equal(0, raised);
        }
    }
}
