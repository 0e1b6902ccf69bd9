using System.Collections.Generic;
using System.Linq;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Contacts.Helpers;
using SolsaNo.PageModels.Contacts.Helpers.Interface;
using SolsaNo.Services.Interfaces;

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
            helpers = ContactViewHelper.GetContactViewHelpers(contactService, contactGroupService, localSettings, RaiseContactsChanged);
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

        public override async void Init(object initData)
        {
            base.Init(initData);

            User = userService.GetCurrentUser();
            Mentor = mentorService.GetMyMentor();

            foreach (var helper in helpers)
            {
                helper.SubscribeMessage(this);
            }

            // Both lists are loaded: the groups view hands the contacts on to its pages.
            foreach (var helper in helpers)
            {
                await helper.Init(this);
            }

            RaiseContactsChanged();
        }

        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            await helpers.Get(ContactViewType).ReverseInit(this, returnedData);
        }

        void RaiseContactsChanged()
        {
            RaisePropertyChanged(nameof(Contacts));
            RaisePropertyChanged(nameof(MentorContact));
        }
    }
}
