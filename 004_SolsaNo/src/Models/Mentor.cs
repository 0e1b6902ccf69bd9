/*
 * A mentor's profile and contact details, stored as a DatabaseModel and exposed through IMentor
 * and IPerson. Apart from the inherited base fields it has only plain auto-properties. The
 * computed members are left out of JSON: UserId simply returns the inherited Id, and the initials
 * and full name come from extension methods in SolsaNo.Extensions. ShallowClone copies every field
 * with MemberwiseClone. All fields are strings or value types, so changing a property on the copy
 * leaves the original unchanged.
 */
using System;
using Newtonsoft.Json;
using SolsaNo.Extensions;
using SolsaNo.Models.Interfaces;

namespace SolsaNo.Models
{
    public class Mentor : DatabaseModel, IMentor, IPerson
    {
        #region Properties

        public string Alias { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string PictureUri { get; set; }

        public string SnsTopicArn { get; set; }

        public string MyMentorId { get; set; }

        public string MentorName { get; set; }

        public string MentorEmail { get; set; }

        public string MentorPhoneNumber { get; set; }

        public string MentorAboutMe { get; set; }

        public string MentorWebSite { get; set; }

        public string MentorStore { get; set; }

        public bool IsMentor { get; set; }

        public DateTimeOffset MentorSubscriptionExpirationDate { get; set; }

        public string MentorFacebook { get; set; }

        public string MentorTwitter { get; set; }

        public string MentorPinterest { get; set; }

        public string MentorGooglePlus { get; set; }

        public string MentorCode { get; set; }

        [JsonIgnore]
        public Guid UserId => Id;

        [JsonIgnore]
        public string MentorInitials => this.GetMentorInitials();
        
        [JsonIgnore]
        public string FullName => this.GetFullName();
        
        #endregion

        #region Methods

        internal Mentor ShallowClone()
        {
            var copy = (Mentor)MemberwiseClone();
            return copy;
        }

        #endregion
    }
}
