/*
 * Keeps contact groups in step between the API and the local store. Every write goes to the API
 * first, and the group the API returns is what gets saved locally. Create and update publish their
 * message only when the local save reports success, while delete publishes after both deletes.
 * DownloadGroupContacts fetches groups by a date, stores them in one batch and broadcasts them;
 * GetContactGroupsLocal only reads the local store.
 */
using FreshMvvm;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;
using SolsaNo.SAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolsaNo.Services
{
    public class ContactGroupService : IContactGroupService
    {
        private readonly IContactGroupDAL dal;
        private readonly ITochiApi tochiApi;

        public ContactGroupService(
            IContactGroupDAL dal,
            ITochiApi tochiApi)
        {
            this.dal = dal;
            this.tochiApi = tochiApi;
        }

        public async Task<bool> DownloadGroupContacts(DateTimeOffset dateTime)
        {
            try
            {
                var groups = await tochiApi.GetContactGroups(dateTime);
                var success = await dal.AddOrUpdateAllAsync(groups.ToList());

                if (success)
                {
                    Messenger.Instance.Publish(new ContactGroupsUpdatedMessage(this, groups));
                }

                return success;
            }
            catch (Exception e)
            {
                // Any failure in the fetch or the save surfaces as this one exception, with the
                // original kept as its inner exception.
                throw new Exception("Cannot download contact groups.", e);
            }
        }

        public async Task<ContactGroup> CreateContactGroup(ContactGroup contactGroup)
        {
            // The group stored and returned is the API's copy, not the argument, so callers should
            // use the return value.
            ContactGroup group = await tochiApi.CreateOrUpdateContactGroup(contactGroup);

            if (await dal.AddOrUpdateAsync(group))
            {
                Messenger.Instance.Publish(new ContactGroupCreatedMessage(this, group));
            }

            return group;
        }

        public async Task<ContactGroup> UpdateContactGroup(ContactGroup contactGroup)
        {
            ContactGroup group = await tochiApi.CreateOrUpdateContactGroup(contactGroup);

            if (await dal.AddOrUpdateAsync(group))
            {
                Messenger.Instance.Publish(new ContactGroupUpdatedMessage(this, group));
            }

            return group;
        }

        public async Task<IEnumerable<ContactGroup>> GetContactGroupsLocal()
        {
            return await dal.GetAllAsync();
        }

        public async Task DeleteContactGroup(ContactGroup contactGroup)
        {
            // The server delete runs first; if it throws, the local copy and subscribers are left
            // unchanged.
            await tochiApi.DeleteContactGroup(contactGroup.Id);

            await dal.DeleteAsync(contactGroup);

            Messenger.Instance.Publish(new ContactGroupDeleteMessage(this, contactGroup.Id));
        }
    }
}
