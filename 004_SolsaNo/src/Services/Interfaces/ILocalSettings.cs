/*
 * Settings contract covering auth token details, push handles, hint and prompt flags, timestamps,
 * and whole objects such as the current user, the mentor, an in-progress recipe and unsent
 * messages.
 */
using SolsaNo.Models;
using System;
using System.Collections.Generic;

namespace SolsaNo.Services.Interfaces
{
    public interface ILocalSettings
    {
        /// <summary>
        /// ClearSettings is the only method; every other member is a get/set property.
        /// </summary>
        void ClearSettings();
        string AuthToken { get; set; }
        string AuthTokenType { get; set; }
        DateTime AuthTokenExpiration { get; set; }
        string OneTimeMessage { get; set; }
        string PushArn { get; set; }
        string AzurePushHandle { get; set; }
        /// <summary>
        /// ContentLastUpdated is a DateTimeOffset, while the other timestamps here are plain
        /// DateTime values.
        /// </summary>
        DateTimeOffset ContentLastUpdated { get; set; }
        DateTime LastRenewalNotificationDate { get; set; }
        string ApplicationVersion { get; set; }
        bool AddRecipeHintClosed { get; set; }
        bool ShareRecipeHintClosed { get; set; }
        bool ShareMentorCodeHintClosed { get; set; }
        bool TutorialShown { get; set; }
        string BranchShareLink { get; set; }
        bool AskedAboutPush { get; set; }
        bool ChatEnabled { get; set; }
        string MentorImagePath { get; set; }
        bool UsingDefaultMentor { get; set; }
        Recipe RecipeInProgress { get; set; }
        /// <summary>
        /// Unsent text is keyed by Guid, one string per key.
        /// </summary>
        Dictionary<Guid, string> UnsentMessages { get; set; }
        List<Guid> UserInterests { get; set; }
        bool AppHasBeenAskedForPushNotification { get; set; }
        User CurrentUser { get; set; }
        Mentor MyMentor { get; set; }
        DateTime LastPrivacyPolicyPrompt { get; set; }

    }
}
