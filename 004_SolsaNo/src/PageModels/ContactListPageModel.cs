/*
 * Drives the contacts page, which switches between an All view and a Groups view. Each view is an
 * IContactViewHelper picked by ContactViewType. The add, tap, refresh and return-from-page actions
 * all go to the helper of the view being shown. The helpers share RaiseContactsChanged as a
 * callback, so a change they make refreshes every list property bound here. Init subscribes to the
 * user, mentor and helper messages before loading starts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Contacts.Helpers;
using SolsaNo.PageModels.Contacts.Helpers.Interface;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    public class ContactListPageModel : BasePageModel
    {
        readonly IUserService userService;
        readonly IMentorService mentorService;
        readonly IEnumerable<IContactViewHelper> helpers;
        readonly ContactViewAllHelper allHelper;

        public ContactListPageModel(IContactService contactService, IContactGroupService contactGroupService, ILocalSettings localSettings, IUserService userService, IMentorService mentorService)
        {
            this.userService = userService;
            this.mentorService = mentorService;
            // RaiseContactsChanged is passed in so that the helpers can refresh this page's
            // bindings after they change their data.
            helpers = ContactViewHelper.GetContactViewHelpers(contactService, contactGroupService, localSettings, RaiseContactsChanged);
            // The cast needs the All helper to be a ContactViewAllHelper. Contacts, MentorContact
            // and the mentor tap all read that helper directly.
            allHelper = (ContactViewAllHelper)helpers.Get(ContactView.All);
        }

        public User User { get; set; }

        public Mentor Mentor { get; set; }

        public ContactView ContactViewType { get; set; }

        public bool IsRefreshing { get; set; }

        /// <summary>
        /// Always the "All" list, whichever view is shown.
        /// </summary>
        public IEnumerable<Contact> Contacts => allHelper.Contacts as IEnumerable<Contact> ?? Enumerable.Empty<Contact>();

        public Contact MentorContact => allHelper.MentorContact;

        /// <summary>
        /// The mentor row shows only in the All view, and only when that helper has a mentor
        /// contact.
        /// </summary>
        public bool ShowMentor => ContactViewType == ContactView.All && MentorContact != null;

        public string FilterText { get; set; }

        /// <summary>
        /// The shown view's items under their first letters, filtered by FilterText.
        /// </summary>
        public IEnumerable<IGrouping<string, object>> GroupedContacts => helpers.Get(ContactViewType).GetGroupedContacts(FilterText);

        /// <summary>
        /// The empty state is judged only from the All list, so the Groups view never shows it.
        /// </summary>
        public bool IsEmpty => ContactViewType == ContactView.All && !Contacts.Any();

        /// <summary>
        /// Both texts come from the same helper call on User, which runs again on each property
        /// read.
        /// </summary>
        public string EmptyStateTitle => MessageHelpers.GetEmptyStateMessage(User).Item1;

        public string EmptyStateMessage => MessageHelpers.GetEmptyStateMessage(User).Item2;

        /// <summary>
        /// Switching views goes through the target helper's ToggleViewType, which receives this
        /// page model.
        /// </summary>
        public ICommand ShowAllCommand => new Command(() => helpers.Get(ContactView.All).ToggleViewType(this));

        public ICommand ShowGroupsCommand => new Command(() => helpers.Get(ContactView.Groups).ToggleViewType(this));

        public ICommand AddCommand => new Command(async () => await helpers.Get(ContactViewType).AddContact(this));

        /// <summary>
        /// The tapped item arrives as an object and goes to the helper of the shown view, which
        /// decides what it is.
        /// </summary>
        public ICommand ItemClickCommand => new Command(async item => await helpers.Get(ContactViewType).ItemClicked(this, item));

        /// <summary>
        /// A tap on the mentor row always goes to the All helper.
        /// </summary>
        public ICommand MentorClickCommand => new Command(async () => await allHelper.ItemClicked(this, MentorContact));

        public ICommand RefreshCommand => new Command(async () => await helpers.Get(ContactViewType).RefreshFromRemote(this));

        /// <summary>
        /// Init is async void, so the awaited loading finishes after Init has returned to
        /// FreshMvvm. The bound lists fill in later, and an exception from a helper's Init does not
        /// reach the caller.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            User = userService.GetCurrentUser();
            Mentor = mentorService.GetMyMentor();

            // User and Mentor follow later changes broadcast on the messenger. The empty-state
            // texts read User.
            Messenger.Instance.Subscribe<UserChangedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<UserRefreshedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<MentorChangedMessage>(message => Mentor = message.Mentor);

            foreach (var helper in helpers)
            {
                helper.SubscribeMessage(this);
            }

            // Both lists are loaded: the groups view hands the contacts on to its pages.
            foreach (var helper in helpers)
            {
                await helper.Init(this);
            }

            // Raises every list property once all the helpers have loaded.
            RaiseContactsChanged();
        }

        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Only the helper of the shown view handles the returned data; the lists are refreshed
            // afterwards.
            await helpers.Get(ContactViewType).ReverseInit(this, returnedData);
            RaiseContactsChanged();
        }

        /// <summary>
        /// These properties are computed from the helpers' state, so their changes are raised by
        /// hand here.
        /// </summary>
        void RaiseContactsChanged()
        {
            RaisePropertyChanged(nameof(Contacts));
            RaisePropertyChanged(nameof(MentorContact));
            RaisePropertyChanged(nameof(ShowMentor));
            RaisePropertyChanged(nameof(GroupedContacts));
            RaisePropertyChanged(nameof(IsEmpty));
        }
    }
}
