/*
 * Defines the contact record kept on the device: identity Guids, name, birthday, picture, four
 * lists of nested items (notes, phone numbers, e-mail addresses, addresses) and the contact's
 * interest DTOs. Each property declared here with a setter stores a value only when it differs
 * from the current one and then raises PropertyChanged, so bound views refresh only on real
 * changes. The name, list and interest setters also raise FullName, the matching Primary name or
 * UserInterestsCommaSeparated before their own name. Derived values are computed on every read and
 * left out of JSON. DeepClone gives an editable copy with its own lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using SolsaNo.Extensions;
using TochiCoreApi.Dtos;

namespace SolsaNo.Models
{
    public class Contact : DatabaseModel, Interfaces.IPerson, Interfaces.ILocalContact, INotifyPropertyChanged
    {
        #region Fields

        private Guid _OwnerId;
        private Guid _UserId;
        private Guid _MentorId;
        private string _FirstName;
        private string _LastName;
        private string _AboutMe;
        private int? _BirthDay;
        private int? _BirthMonth;
        private string _PictureUri;
        private byte[] _PictureStream;
        /// <summary>
        /// These collections start empty, so a contact made with the parameterless constructor can
        /// be read and enumerated before any list is assigned.
        /// </summary>
        private IList<ContactNote> _Notes = new List<ContactNote>();
        private IList<ContactPhoneNumber> _PhoneNumbers = new List<ContactPhoneNumber>();
        private IList<ContactEmailAddress> _EmailAddresses = new List<ContactEmailAddress>();
        private IList<ContactAddress> _Addresses = new List<ContactAddress>();
        private List<UserInterestDto> _UserInterests = new List<UserInterestDto>();

        #endregion

        #region Properties

        public Guid OwnerId
        {
            get => _OwnerId;
            set
            {
                // The early return on an equal value is shared by every setter here, so assigning
                // the current value raises no event. Guids compare by value.
                if (_OwnerId == value)
                    return;

                _OwnerId = value;
                RaisePropertyChanged(PropertyChangeArgs.OwnerId);
            }
        }

        public Guid UserId
        {
            get => _UserId;
            set
            {
                if (_UserId == value)
                    return;

                _UserId = value;
                RaisePropertyChanged(PropertyChangeArgs.UserId);
            }
        }

        public Guid MentorId
        {
            get => _MentorId;
            set
            {
                if (_MentorId == value)
                    return;

                _MentorId = value;
                RaisePropertyChanged(PropertyChangeArgs.MentorId);
            }
        }

        /// <summary>
        /// Json.NET calls ShouldSerializeUserId before writing UserId, so a contact with no linked
        /// user (Guid.Empty) is serialized without that key.
        /// </summary>
        public bool ShouldSerializeUserId()
        {
            return UserId != Guid.Empty;
        }
        
        public string FirstName
        {
            get => _FirstName;
            set
            {
                // Ordinal comparison is case-sensitive: changing "ann" to "Ann" counts as a change
                // and raises events. Null to null is equal and raises nothing.
                if (String.Equals(_FirstName, value, StringComparison.Ordinal))
                    return;

                _FirstName = value;
                // FullName is derived from the name parts, so it is announced too. Listeners
                // refresh it without watching FirstName.
                RaisePropertyChanged(PropertyChangeArgs.FullName);
                RaisePropertyChanged(PropertyChangeArgs.FirstName);
            }
        }

        public string LastName
        {
            get => _LastName;
            set
            {
                if (String.Equals(_LastName, value, StringComparison.Ordinal))
                    return;

                // As with FirstName, FullName is announced because it depends on this value.
                _LastName = value;RaisePropertyChanged(PropertyChangeArgs.FullName);
                RaisePropertyChanged(PropertyChangeArgs.LastName);
            }
        }

        public string AboutMe
        {
            get => _AboutMe;
            set
            {
                if (String.Equals(_AboutMe, value, StringComparison.Ordinal))
                    return;

                _AboutMe = value;
                RaisePropertyChanged(PropertyChangeArgs.AboutMe);
            }
        }

        public int? BirthDay
        {
            get => _BirthDay;
            set
            {
                // Nullable comparison treats null == null as equal, but null versus 5 as
                // different, so clearing a birthday raises the event.
                if (_BirthDay == value)
                    return;

                _BirthDay = value;
                RaisePropertyChanged(PropertyChangeArgs.BirthDay);
            }
        }

        public int? BirthMonth
        {
            get => _BirthMonth;
            set
            {
                if (_BirthMonth == value)
                    return;

                _BirthMonth = value;
                RaisePropertyChanged(PropertyChangeArgs.BirthMonth);
            }
        }

        public string PictureUri
        {
            get => _PictureUri;
            set
            {
                if (String.Equals(_PictureUri, value, StringComparison.Ordinal))
                    return;

                _PictureUri = value;
                RaisePropertyChanged(PropertyChangeArgs.PictureUri);
            }
        }

        /// <summary>
        /// Only PictureUri reaches JSON; the raw bytes stay in memory.
        /// </summary>
        [JsonIgnore]
        public byte[] PictureStream
        {
            get => _PictureStream;
            set
            {
                // Arrays compare by reference. A new array with identical bytes still raises the
                // event, while editing the current array in place raises nothing.
                if (Equals(_PictureStream, value))
                    return;

                _PictureStream = value;
                RaisePropertyChanged(PropertyChangeArgs.PictureStream);
            }
        }

        public IList<ContactNote> Notes
        {
            get => _Notes;
            set
            {
                // Lists compare by reference here. Adding or removing items in the current list
                // raises nothing, so assign a new list when listeners must refresh.
                if (Equals(_Notes, value))
                    return;

                _Notes = value;
                RaisePropertyChanged(PropertyChangeArgs.Notes);
            }
        }

        public IList<ContactPhoneNumber> PhoneNumbers
        {
            get => _PhoneNumbers;
            set
            {
                if (Equals(_PhoneNumbers, value))
                    return;

                _PhoneNumbers = value;
                // PrimaryPhone is read from this list, so it is announced before the list itself.
                RaisePropertyChanged(PropertyChangeArgs.PrimaryPhone);
                RaisePropertyChanged(PropertyChangeArgs.PhoneNumbers);
            }
        }

        public IList<ContactEmailAddress> EmailAddresses
        {
            get => _EmailAddresses;
            set
            {
                if (Equals(_EmailAddresses, value))
                    return;

                _EmailAddresses = value;
                RaisePropertyChanged(PropertyChangeArgs.PrimaryEmail);
                RaisePropertyChanged(PropertyChangeArgs.EmailAddresses);
            }
        }

        public IList<ContactAddress> Addresses
        {
            get => _Addresses;
            set
            {
                if (Equals(_Addresses, value))
                    return;

                _Addresses = value;
                RaisePropertyChanged(PropertyChangeArgs.PrimaryAddress);
                RaisePropertyChanged(PropertyChangeArgs.Addresses);
            }
        }
        
        public List<UserInterestDto> UserInterests
        {
            get => _UserInterests;
            set
            {
                if (Equals(_UserInterests, value))
                    return;

                _UserInterests = value;
                // The comma-separated text is built from this list, so it is announced as well.
                RaisePropertyChanged(PropertyChangeArgs.UserInterestsCommaSeparated);
                RaisePropertyChanged(PropertyChangeArgs.UserInterests);
            }
        }

        /// <summary>
        /// Built on each read. Interests with category names "Sleep" and "Focus" give "Sleep,
        /// Focus"; an empty list gives an empty string.
        /// </summary>
        public string UserInterestsCommaSeparated => String.Join(", ", UserInterests.Select(x => x.UseCategoryName));

        #endregion

        #region Methods

        /// <summary>
        /// MemberwiseClone copies every field, then the four contact lists are replaced with new
        /// List copies. Items such as ContactNote objects are still the same instances in both
        /// contacts. Other reference fields, such as UserInterests and PictureStream, still point
        /// to the original objects.
        /// </summary>
        public Contact DeepClone()
        {
            var clone = (Contact) MemberwiseClone();
            // The copy starts without the original's subscribers, so changes to it reach no
            // holder of the original.
            clone.PropertyChanged = null;
            // The lists are assigned after the event is cleared, so these setter calls notify
            // nobody. Done earlier, they would reach the original's subscribers through the copied
            // delegate.
            clone.Notes = Notes.ToList();
            clone.PhoneNumbers = PhoneNumbers.ToList();
            clone.EmailAddresses = EmailAddresses.ToList();
            clone.Addresses = Addresses.ToList();
            return clone;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Field initializers have already supplied the empty lists by the time this body runs.
        /// </summary>
        public Contact()
        {
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Base for the items in a contact's lists. Primary marks the entry that Contact's Primary*
        /// properties return, and Editable starts true. Its event is separate from Contact's, so
        /// item edits do not reach a contact's listeners.
        /// </summary>
        public abstract class ContactProperty : DatabaseModel, INotifyPropertyChanged
        {
            #region Fields

            private bool _Primary;
            private bool _Editable = true;
            
            #endregion

            #region Properties

            public bool Primary
            {
                get => _Primary;
                set
                {
                    if (_Primary == value)
                        return;

                    _Primary = value;
                    RaisePropertyChanged(PropertyChangeArgs.Primary);
                }
            }

            public bool Editable
            {
                get => _Editable;
                set
                {
                    if (_Editable == value)
                        return;

                    _Editable = value;
                    RaisePropertyChanged(PropertyChangeArgs.Editable);
                }
            }

            #endregion

            #region Events

            /// <summary>
            /// The attribute is applied to the event's backing delegate field, so runtime
            /// serialization skips attached handlers.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
            {
                PropertyChanged?.Invoke(this, eventArgs);
            }

            #endregion
        }

        public class ContactPhoneNumber : ContactProperty
        {
            #region Fields

            private string _Type;
            private string _Number;
            
            #endregion

            #region Properties

            public string Type
            {
                get => _Type;
                set
                {
                    if (String.Equals(_Type, value, StringComparison.Ordinal))
                        return;

                    _Type = value;
                    RaisePropertyChanged(PropertyChangeArgs.Type);
                }
            }

            public string Number
            {
                get => _Number;
                set
                {
                    if (String.Equals(_Number, value, StringComparison.Ordinal))
                        return;

                    _Number = value;
                    RaisePropertyChanged(PropertyChangeArgs.Number);
                }
            }

            #endregion
        }

        public class ContactEmailAddress : ContactProperty
        {
            #region Fields

            private string _Type;
            private string _Email;
            
            #endregion

            #region Properties

            public string Type
            {
                get => _Type;
                set
                {
                    if (String.Equals(_Type, value, StringComparison.Ordinal))
                        return;

                    _Type = value;
                    RaisePropertyChanged(PropertyChangeArgs.Type);
                }
            }

            public string Email
            {
                get => _Email;
                set
                {
                    if (String.Equals(_Email, value, StringComparison.Ordinal))
                        return;

                    _Email = value;
                    RaisePropertyChanged(PropertyChangeArgs.Email);
                }
            }

            #endregion
        }

        public class ContactAddress : ContactProperty
        {
            #region Fields

            private string _Address;
            
            #endregion

            #region Properties

            public string Address
            {
                get => _Address;
                set
                {
                    if (String.Equals(_Address, value, StringComparison.Ordinal))
                        return;

                    _Address = value;
                    RaisePropertyChanged(PropertyChangeArgs.Address);
                }
            }

            #endregion
        }

        public class ContactNote : ContactProperty
        {
            #region Fields

            private string _Note;
            
            #endregion

            #region Properties

            public string Note
            {
                get => _Note;
                set
                {
                    if (String.Equals(_Note, value, StringComparison.Ordinal))
                        return;

                    _Note = value;
                    RaisePropertyChanged(PropertyChangeArgs.Note);
                }
            }
            
            #endregion
        }
        
        /// <summary>
        /// The date is kept as text and compared ordinally; nothing here parses or checks its
        /// format.
        /// </summary>
        public class ContactJoinTeamDate : ContactProperty
        {
            #region Fields

            private string _Date;
            
            #endregion

            #region Properties

            public string Date
            {
                get => _Date;
                set
                {
                    if (String.Equals(_Date, value, StringComparison.Ordinal))
                        return;

                    _Date = value;
                    RaisePropertyChanged(PropertyChangeArgs.Date);
                }
            }
            
            #endregion
        }

        #endregion

        #region Computed Properties

        /// <summary>
        /// Each Primary* property returns the first entry flagged Primary, or null if none is. When
        /// several are flagged, the earliest in the list wins. Toggling an item's Primary flag
        /// raises nothing on the contact; only replacing the list announces these names.
        /// </summary>
        [JsonIgnore]
        public ContactAddress PrimaryAddress => Addresses.FirstOrDefault(x => x.Primary);

        [JsonIgnore]
        public ContactEmailAddress PrimaryEmail => EmailAddresses.FirstOrDefault(x => x.Primary);

        [JsonIgnore]
        public ContactPhoneNumber PrimaryPhone => PhoneNumbers.FirstOrDefault(x => x.Primary);

        /// <summary>
        /// Both values come from extension methods in SolsaNo.Extensions and are recomputed on
        /// every read.
        /// </summary>
        [JsonIgnore]
        public string FullName => this.GetFullName();

        [JsonIgnore]
        public string Initials => this.GetInitials();

        #endregion

        #region Events

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-conditional call makes raising with no subscribers a no-op.
        /// </summary>
        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        #endregion
    }
}
