/*
 * Persists app state in the platform settings store through Plugin.Settings; each property reads
 * or writes the key named after itself on every access, with no caching. Strings, bools and
 * DateTimes use the store's own types, while other values go through Newtonsoft JSON. A JSON read
 * therefore returns a fresh copy, and changing that copy stores nothing until it is assigned back.
 * Renaming a property changes its key and leaves the old value unread.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    /// <summary>
    /// The app's settings in Plugin.Settings, one key per property; objects and offsets are kept as JSON.
    /// </summary>
    public class LocalSettings : ILocalSettings
    {
        /// <summary>
        /// Evaluated on each use, so every helper goes to the current platform store.
        /// </summary>
        static ISettings AppSettings => CrossSettings.Current;

        /// <summary>
        /// A missing key gives default(T): null for objects and the default value for structs such
        /// as DateTimeOffset.
        /// </summary>
        static T GetObject<T>(string key)
        {
            var json = AppSettings.GetValueOrDefault(key, (string)null);
            return json == null ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Every value is written as JSON text. A null object becomes the text null, which
        /// GetObject reads back as null.
        /// </summary>
        static void SetObject<T>(string key, T value)
        {
            AppSettings.AddOrUpdateValue(key, JsonConvert.SerializeObject(value));
        }

        static string GetString(string key) => AppSettings.GetValueOrDefault(key, (string)null);
        static void SetString(string key, string value) => AppSettings.AddOrUpdateValue(key, value);
        /// <summary>
        /// Missing bools read as false, so every flag below starts off.
        /// </summary>
        static bool GetBool(string key) => AppSettings.GetValueOrDefault(key, false);
        static void SetBool(string key, bool value) => AppSettings.AddOrUpdateValue(key, value);
        /// <summary>
        /// A missing date reads as DateTime.MinValue.
        /// </summary>
        static DateTime GetDate(string key) => AppSettings.GetValueOrDefault(key, default(DateTime));
        static void SetDate(string key, DateTime value) => AppSettings.AddOrUpdateValue(key, value);

        /// <summary>
        /// Removes every key, including the auth token and CurrentUser, so all properties return
        /// their defaults afterwards.
        /// </summary>
        public void ClearSettings()
        {
            AppSettings.Clear();
        }

        public string AuthToken { get => GetString(nameof(AuthToken)); set => SetString(nameof(AuthToken), value); }
        public string AuthTokenType { get => GetString(nameof(AuthTokenType)); set => SetString(nameof(AuthTokenType), value); }
        public DateTime AuthTokenExpiration { get => GetDate(nameof(AuthTokenExpiration)); set => SetDate(nameof(AuthTokenExpiration), value); }
        public string OneTimeMessage { get => GetString(nameof(OneTimeMessage)); set => SetString(nameof(OneTimeMessage), value); }
        public string PushArn { get => GetString(nameof(PushArn)); set => SetString(nameof(PushArn), value); }
        public string AzurePushHandle { get => GetString(nameof(AzurePushHandle)); set => SetString(nameof(AzurePushHandle), value); }
        /// <summary>
        /// Kept as JSON rather than under a date key. Until first set it reads as
        /// default(DateTimeOffset), so the first refresh asks for changes since that minimum.
        /// </summary>
        public DateTimeOffset ContentLastUpdated { get => GetObject<DateTimeOffset>(nameof(ContentLastUpdated)); set => SetObject(nameof(ContentLastUpdated), value); }
        public DateTime LastRenewalNotificationDate { get => GetDate(nameof(LastRenewalNotificationDate)); set => SetDate(nameof(LastRenewalNotificationDate), value); }
        public string ApplicationVersion { get => GetString(nameof(ApplicationVersion)); set => SetString(nameof(ApplicationVersion), value); }
        public bool AddRecipeHintClosed { get => GetBool(nameof(AddRecipeHintClosed)); set => SetBool(nameof(AddRecipeHintClosed), value); }
        public bool ShareRecipeHintClosed { get => GetBool(nameof(ShareRecipeHintClosed)); set => SetBool(nameof(ShareRecipeHintClosed), value); }
        public bool ShareMentorCodeHintClosed { get => GetBool(nameof(ShareMentorCodeHintClosed)); set => SetBool(nameof(ShareMentorCodeHintClosed), value); }
        public bool TutorialShown { get => GetBool(nameof(TutorialShown)); set => SetBool(nameof(TutorialShown), value); }
        public string BranchShareLink { get => GetString(nameof(BranchShareLink)); set => SetString(nameof(BranchShareLink), value); }
        public bool AskedAboutPush { get => GetBool(nameof(AskedAboutPush)); set => SetBool(nameof(AskedAboutPush), value); }
        public bool ChatEnabled { get => GetBool(nameof(ChatEnabled)); set => SetBool(nameof(ChatEnabled), value); }
        public string MentorImagePath { get => GetString(nameof(MentorImagePath)); set => SetString(nameof(MentorImagePath), value); }
        public bool UsingDefaultMentor { get => GetBool(nameof(UsingDefaultMentor)); set => SetBool(nameof(UsingDefaultMentor), value); }
        /// <summary>
        /// Stored as JSON, so each read gives a new Recipe; edits must be assigned back to persist.
        /// </summary>
        public Recipe RecipeInProgress { get => GetObject<Recipe>(nameof(RecipeInProgress)); set => SetObject(nameof(RecipeInProgress), value); }
        /// <summary>
        /// Null until first set, like the other JSON values below; callers get a copy to change and
        /// reassign.
        /// </summary>
        public Dictionary<Guid, string> UnsentMessages { get => GetObject<Dictionary<Guid, string>>(nameof(UnsentMessages)); set => SetObject(nameof(UnsentMessages), value); }
        public List<Guid> UserInterests { get => GetObject<List<Guid>>(nameof(UserInterests)); set => SetObject(nameof(UserInterests), value); }
        public bool AppHasBeenAskedForPushNotification { get => GetBool(nameof(AppHasBeenAskedForPushNotification)); set => SetBool(nameof(AppHasBeenAskedForPushNotification), value); }
        public User CurrentUser { get => GetObject<User>(nameof(CurrentUser)); set => SetObject(nameof(CurrentUser), value); }
        public Mentor MyMentor { get => GetObject<Mentor>(nameof(MyMentor)); set => SetObject(nameof(MyMentor), value); }
        public DateTime LastPrivacyPolicyPrompt { get => GetDate(nameof(LastPrivacyPolicyPrompt)); set => SetDate(nameof(LastPrivacyPolicyPrompt), value); }
    }
}
