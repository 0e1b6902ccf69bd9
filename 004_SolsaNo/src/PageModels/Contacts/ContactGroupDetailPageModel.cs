/*
 * Shows one contact group with its members sorted by first name, and lets the user edit or delete
 * the group. Init needs a ContactGroupMemberNav that carries the group and the full contact list;
 * the members are looked up in that list from the group's Members. Editing pushes the member
 * selection with a clone of the group, and the saved group comes back through ReverseInit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Common;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Contacts.Helpers;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Contacts
{
    public class ContactGroupDetailPageModel : BasePageModel
    {
        readonly IContactGroupService contactGroupService;
        IEnumerable<Contact> contacts;

        public ContactGroupDetailPageModel(IContactGroupService contactGroupService)
        {
            this.contactGroupService = contactGroupService;
        }

        public ContactGroup Group { get; set; }

        /// <summary>
        /// Members is null until Init sets Group, and it is rebuilt from the passed-in contacts on
        /// each read.
        /// </summary>
        public IEnumerable<Contact> Members => Group == null ? null : contacts.GetContactGroupMembers(Group.Members).SortByFirstName().ToList();

        public ICommand MemberClickCommand => new Command(async contact => await CoreMethods.PushPageModel<ViewContactPageModel>(contact));

        /// <summary>
        /// The selection page gets a clone, so edits made there change the clone and not this
        /// Group.
        /// </summary>
        public ICommand EditCommand => new Command(async () =>
            await CoreMethods.PushPageModel<SelectContactGroupMemberPageModel>(new ContactGroupMemberNav { ContactGroup = Group.Clone(), Contacts = contacts }));

        public ICommand DeleteCommand => new Command(async () =>
        {
            // Nothing is deleted unless the user confirms. After the delete, the page closes.
            if (!await UserDialogs.Instance.ConfirmAsync($"Delete the group {Group.Name}?", "Delete Group", "Delete", "Cancel"))
                return;

            await contactGroupService.DeleteContactGroup(Group);
            await CoreMethods.PopPageModel();
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            // Init fails here when initData is null or is not a ContactGroupMemberNav.
            var nav = (ContactGroupMemberNav)initData;
            contacts = nav.Contacts;
            Group = nav.ContactGroup;
        }

        /// <summary>
        /// The member selection returns the saved group.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is ContactGroup group)
                Group = group;
        }
    }
}
