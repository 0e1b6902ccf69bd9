/*
 * Builds a checklist of all contacts for one contact group, marks the current members, and on Save
 * rewrites the group's member list from the checked rows. Init must run first: it reads a
 * ContactGroupMemberNav carrying the group and the contacts, and fills Contacts in first-name
 * order. Save creates the group when its Id is the empty Guid and updates it otherwise, then pops
 * with the service's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolsaNo.Common;
using SolsaNo.Helpers;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Contacts.Helpers;
using SolsaNo.Services.Interfaces;
using TochiCoreApi.Dtos.Dtos;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Contacts
{
    /// <summary>
    /// Picks the members of a new or existing group; the group's members start checked.
    /// </summary>
    public class SelectContactGroupMemberPageModel : BasePageModel
    {
        readonly IContactGroupService contactGroupService;

        public SelectContactGroupMemberPageModel(IContactGroupService contactGroupService)
        {
            this.contactGroupService = contactGroupService;
        }

        public ContactGroup Group { get; set; }

        public List<CellHolder<Contact>> Contacts { get; set; }

        public ICommand ItemClickCommand => new Command<CellHolder<Contact>>(holder => holder.ChangeCheckedCommand.Execute(null));

        public ICommand CancelCommand => new Command(async () => await CoreMethods.PopPageModel());

        public ICommand SaveCommand => new Command(async () =>
        {
            // Replaces the whole member list, so an unchecked contact is dropped; each member is
            // built from the contact Id alone.
            Group.Members = Contacts.Where(x => x.IsChecked).Select(x => new ContactGroupMemberDto { ContactId = x.Value.Id }).ToList();

            var saved = Group.Id == Guid.Empty
                ? await contactGroupService.CreateContactGroup(Group)
                : await contactGroupService.UpdateContactGroup(Group);

            await CoreMethods.PopPageModel(saved);
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            // initData must be a ContactGroupMemberNav; this cast throws for anything else.
            var nav = (ContactGroupMemberNav)initData;
            Group = nav.ContactGroup;
            var members = nav.Contacts.GetContactGroupMembers(Group.Members).ToList();
            Contacts = nav.Contacts.SortByFirstName()
                .Select(x => new CellHolder<Contact>(x, members.Contains(x)) { CheckVisible = true })
                .ToList();
        }
    }
}
