/*
 * Holds a user's profile, address, mentor link and account flags, along with their recipe
 * favourites, votes and testimonial likes, serialized with Newtonsoft.Json. The JsonIgnore members
 * are worked out on each read and are left out of the JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using PropertyChanged;
using SolsaNo.Extensions;
using SolsaNo.Models.Interfaces;
using TochiCoreApi.Dtos;

namespace SolsaNo.Models
{
    /// <summary>
    /// Property changes are raised by PropertyChanged.Fody.
    /// </summary>
    public class User : DatabaseModel, IPerson, INotifyPropertyChanged
    {
        #region Properties

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PictureUri { get; set; }

        public string LoginEmail { get; set; }

        public string Password { get; set; }

        public string CustomerEmail { get; set; }

        public string CustomerPhoneNumber { get; set; }

        public bool SubscribeToMailingList { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public string MentorAboutMe { get; set; }

        /// <summary>
        /// The user's own mentor code.
        /// </summary>
        public string MentorCode { get; set; }

        public Guid MyMentorId { get; set; }

        public bool HasLoggedIn { get; set; }

        public bool IsConnectedToMentor { get; set; }

        public bool IsMentor { get; set; }

        public bool IsSubscribed { get; set; }

        public bool IsAdmin { get; set; }

        /// <summary>
        /// A new User starts with empty favourites, votes and interests lists, unlike
        /// RecipeTestimonialRatings.
        /// </summary>
        public List<Guid> FavoriteRecipeIds { get; set; } = new List<Guid>();

        public List<RecipeVote> RecipeVotes { get; set; } = new List<RecipeVote>();

        /// <summary>
        /// May be null; callers create the list when they need it.
        /// </summary>
        public List<RecipeTestimonialRating> RecipeTestimonialRatings { get; set; }

        public List<UserInterestDto> UserInterests { get; set; } = new List<UserInterestDto>();

        public UserPreferenceDto UserPreference { get; set; }

        /// <summary>
        /// UserId is another name for the database Id.
        /// </summary>
        [JsonIgnore]
        public Guid UserId => Id;

        /// <summary>
        /// DependsOn lets PropertyChanged.Fody raise FullName's change whenever FirstName or
        /// LastName changes. The name itself comes from the GetFullName extension.
        /// </summary>
        [JsonIgnore]
        [DependsOn(nameof(FirstName), nameof(LastName))]
        public string FullName => this.GetFullName();

        /// <summary>
        /// This is null when UserInterests is null, and an empty list gives an empty string.
        /// Example: interests named Sleep and Focus give "Sleep, Focus".
        /// </summary>
        [JsonIgnore]
        public string InterestsCommaSeparated => UserInterests == null ? null : String.Join(", ", UserInterests.Select(x => x.UseCategoryName));

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
