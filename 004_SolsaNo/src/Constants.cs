/*
 * Gathers app-wide configuration as static members: service endpoints and keys, paging sizes,
 * ingredient units, a wait interval, contact and share text, and two prebuilt lists of tutorial
 * slides and top-level use categories. Most members are const or readonly. OilUpdateMinimumWait
 * and DefaultMentorId are plain static fields, and the readonly lists can still have their
 * contents changed, so a change to any of these is seen by every caller. The static initializers
 * build the lists once, when the class is first used.
 */
using System;
using System.Collections.Generic;
using SolsaNo.Models;
using TochiCoreApi.Dtos;

namespace SolsaNo
{
    public static class Constants
    {
        public static readonly string BaseUrl = "https://api.solsano.example/";

        public static readonly Guid BravoTixId = new Guid("00000000-0000-0000-0000-000000000000");
        public static readonly string TochiResourceServer = "https://resources.solsano.example";

        public static readonly string BravoTixUrl = "https://chat.solsano.example";

        public static readonly string RealTimeUrl = "https://realtime.solsano.example";

        public static readonly string WebSocketServer = "mq.solsano.example";

        public static readonly string SearchUrl = "https://search.solsano.example";
        public const string SyncfusionLicense = "YOUR_SYNCFUSION_LICENSE_KEY";
        public static readonly string BranchApiKey = "YOUR_BRANCH_API_KEY";
        /// <summary>
        /// These two counts are separate values and can be tuned on their own.
        /// </summary>
        public static readonly int RecipesToLoad = 15;
        public static readonly int MaxRecipePagesToLoad = 15;
        /// <summary>
        /// Singular and plural spellings are separate entries, and the strings keep their case, so
        /// "Tbsp" and "tsp" are not treated as the same value.
        /// </summary>
        public static readonly List<string> IngredientUnits = new List<string>
        {
            "drop", "cup", "cups", "drops", "oz", "Tbsp", "tsp", "pinch"
        };
        /// <summary>
        /// The TimeSpan(hours, minutes, seconds) constructor gives a two-hour interval here.
        /// </summary>
        public static TimeSpan OilUpdateMinimumWait = new TimeSpan(2,0,0);
        public static Guid DefaultMentorId = new Guid("6C7E80B0-4C0E-4E2A-9839-C26334FAAE5F");

        /// <summary>
        /// Recomputed on each read by comparing BaseUrl with a fixed literal, so it stays true only
        /// while BaseUrl is left at that exact string, trailing slash included.
        /// </summary>
        public static bool OnProduction => BaseUrl == "https://api.solsano.example/";

        public const string ContactUsEmail = "howdy@solsano.example";

        public const string DefaultShareMessage = "Hey! This is an awesome Essential Oil app I purchased for you called Minenix. It normally costs $8.99 USD but you get it free with the link below!!! It teaches you how to use the oils and even shows you how other Minenix users are using them.";

        /// <summary>
        /// Expression-bodied, so each read builds a new DateTimeOffset with a fixed offset of minus
        /// six hours from UTC.
        /// </summary>
        public static DateTimeOffset TermsAndPrivacyLastUpdated => new DateTimeOffset(2018, 6, 1, 0, 0, 0, TimeSpan.FromHours(-6));

        /// <summary>
        /// Five slides, each with only ImageUrl set, and the values are bare names rather than full
        /// addresses.
        /// </summary>
        public static readonly List<Slide> TutorialSlides = new List<Slide>()
        {
            new Slide()
            {
                ImageUrl = "tutorial_slide1"
            },
            new Slide()
            {
                ImageUrl = "tutorial_slide2"
            },
            new Slide()
            {
                ImageUrl = "tutorial_slide3"
            },
            new Slide()
            {
                ImageUrl = "tutorial_slide4"
            },
            new Slide()
            {
                ImageUrl = "tutorial_slide5"
            }
        };

        //For top level use categories
        public static readonly List<TopLevelUseCategory> TopLevelUseCategories = new List<TopLevelUseCategory>() {
            new TopLevelUseCategory() {
                // AllUses is the first entry, so code that reads this list by position gets it at
                // index zero.
                Type = TopLevelUseCategoryType.AllUses,
                IconImageName = "all_uses",
                CheckImageName = "check_all_uses",
                BorderColorHex = "#A0D8A0"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.CleaningGardenPets,
                IconImageName = "cleaning_garden",
                CheckImageName = "check_cleaning_garden",
                BorderColorHex = "#8AF9D9"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.CookingHome,
                IconImageName = "cooking",
                CheckImageName = "check_cooking",
                BorderColorHex = "#FBD8DF"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.EmotionsEnergyMind,
                IconImageName = "emotions",
                CheckImageName = "check_emotion",
                BorderColorHex = "#F7F5B0"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.Animals,
                IconImageName = "animals",
                CheckImageName = "check_animals",
                BorderColorHex = "#C4BA91"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.FemaleHealthBeingAFemale,
                IconImageName = "womens_health",
                CheckImageName = "check_womens_health",
                BorderColorHex = "#FBD8DF"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.WeightRelease,
                IconImageName = "weight_release",
                CheckImageName = "check_weight_release",
                BorderColorHex = "#D8BEF6"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.SkinCareBeautifyBehavior,
                IconImageName = "skin_care",
                CheckImageName = "check_skin_care",
                BorderColorHex = "#EAD3B7"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.SportsFitness,
                IconImageName = "sports_fitness",
                CheckImageName = "check_sports_fitness",
                BorderColorHex = "#FCC8A4"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.BabiesChildren,
                IconImageName = "babies_children",
                CheckImageName = "check_babies_children",
                BorderColorHex = "#F9A2B3"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.ElderField,
                IconImageName = "elderly",
                CheckImageName = "check_elderly",
                BorderColorHex = "#E6E6E6"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.MaleHealthBeingAMale,
                IconImageName = "mens_health",
                CheckImageName = "check_mens_health",
                BorderColorHex = "#A9E4ED"
            },
            new TopLevelUseCategory() {
                Type = TopLevelUseCategoryType.PregnancyBreastfeedingChildBirth,
                IconImageName = "pregnancy",
                CheckImageName = "check_pregnancy",
                BorderColorHex = "#8AF9D9"
            }
        };
    }
}
