/*
 * Reads and writes the user's contacts, using the API as the source and the local contact store as
 * a cache. Fetch and save calls go to the API first and then write what comes back locally, so the
 * local copy matches the server's reply. DownloadContacts replaces the local set with the server's
 * list, then broadcasts the stored list. The OnContactUpdated pair fetches a contact again and
 * publishes a change message, and HideContact removes a contact locally and then on the server.
 */
using SolsaNo.DAL.Interfaces;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;
using SolsaNo.SAL.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SolsaNo.DTO;

namespace SolsaNo.Services
{
    public class ContactService : IContactService
    {
        private readonly IContactDAL contactDAL;
        private readonly ITochiApi tochiApi;
        private readonly IUserService userService;

        public ContactService(
            IContactDAL contactDAL,
            ITochiApi tochiApi,
            IUserService userService)
        {
            this.contactDAL = contactDAL;
            this.tochiApi = tochiApi;
            this.userService = userService;
        }

        public async Task<Contact> ConnectWithMentorCode(string code)
        {
           
            var userId = userService.GetCurrentUser().Id;

            // The code and the current user's Id are sent together; the contact returned is the
            // one cached and handed back.
            var mentorContact = await tochiApi.ConnectWithMentorCode(new ContactFromMentorCodeDto() { MentorCode = code , OwnerId = userId});

            await contactDAL.AddOrUpdateAsync(mentorContact);

            return mentorContact;
        }

        public async Task<Contact> GetContact(Guid contactId)
        {
            var contact = await tochiApi.GetContact(contactId);

            await contactDAL.AddOrUpdateAsync(contact);

            return contact;
        }

        public async Task<Contact> GetContactByContactId(Guid contactId)
        {
            var contact = await tochiApi.GetContactByContactId(contactId);

            await contactDAL.AddOrUpdateAsync(contact);

            return contact;
        }

        public async Task<bool> DownloadContacts(Guid userId, DateTimeOffset dateTime)
        {
            try
            {
                var latestContacts = await tochiApi.GetContacts(userId, dateTime);

                foreach (var contact in latestContacts)
                {
                    // Pull "AboutMe" from Contact and set it as a note of type AboutMe.
                    InsertAboutMeNote(contact);
                }

                // SetContacts takes the whole list; on success the list read back from the store
                // is broadcast, not the downloaded one.
                var success = await contactDAL.SetContacts(latestContacts);

                if (success)
                {
                    var contacts = await contactDAL.GetAllAsync();

                    Messenger.Instance.Publish(new ContactsUpdatedMessage(this, contacts));
                }

                return success;
            }
            catch (Exception)
            {
                // The original exception is not attached, so only this message reaches the caller.
                throw new Exception("Cannot download contacts.");
            }
        }

        /// <summary>
        /// AboutMe goes first in the notes list and cannot be edited. It is added again to each copy
        /// the server sends of the same contact.
        /// </summary>
        public static void InsertAboutMeNote(Contact contact)
        {
            // Contacts with a null or empty AboutMe are left as they are. A second call on the
            // same object inserts a second note, so it runs only on fresh copies from the server.
            if (!string.IsNullOrEmpty(contact.AboutMe))
            {
                contact.Notes.Insert(0, new Contact.ContactNote()
                {
                     Editable = false,
                     Note = contact.AboutMe,

                });
            }
        }

        public async Task<List<Contact>> GetContactsLocal()
        {
            return await contactDAL.GetAllAsync();
        }

        public async Task<Contact> SaveContact(Contact contact)
        {
            // if somehow we got to here and this list doesn't have an owner, assign the current user.
            if (contact.OwnerId == Guid.Empty)
                contact.OwnerId = userService.GetCurrentUserId();

            // The server's copy replaces the argument, gets its AboutMe note and is cached;
            // callers should use the return value.
            var newContact = await tochiApi.SaveContact(contact);

            InsertAboutMeNote(newContact);
            await SaveContactLocal(newContact);

            return newContact;
        }

        public async Task<IEnumerable<Contact>> SaveLocalContacts(IEnumerable<Contact> contacts)
        {
            var userId = userService.GetCurrentUserId();
            // Contacts are sent under the current user's Id, and the set the server returns is
            // what gets cached.
            var newContacts = await tochiApi.SaveLocalContacts(userId, contacts);

            await SaveContactsLocal(newContacts);

            return newContacts;
        }

        public async Task<bool> SaveContactLocal(Contact contact)
        {
            return await contactDAL.AddOrUpdateAsync(contact);
        }

        public async Task<bool> SaveContactsLocal(IEnumerable<Contact> contacts)
        {
            return await contactDAL.AddOrUpdateAllAsync(contacts.ToList());
        }

        public async Task RemoveContactLocal(Contact contact)
        {
            await contactDAL.DeleteAsync(contact);
        }

        public async Task<Contact> GetContactLocalByUserId(Guid userId)
        {
            var allContacts = await contactDAL.GetAllAsync();

            // Returns null when no stored contact has this UserId; when several do, the first in
            // store order wins.
            var contact = allContacts.FirstOrDefault(x => x.UserId == userId);

            return contact;
        }

        public async Task<Contact> OnContactUpdated(Guid contactId)
        {
            Contact contact = null;

            // A failed fetch leaves contact null, so the overload below publishes nothing and null
            // is returned.
            try
            {
                contact = await GetContact(contactId);
            }
            catch
            { }

            return OnContactUpdated(contact);
        }

        public Contact OnContactUpdated(Contact contact)
        {
            if(contact != null)
                Messenger.Instance.Publish(new ContactChangedMessage(this, contact));

            return contact;
        }

        public async Task HideContact(Contact contact)
        {
            var id = contact.Id;

            // An empty Id throws before anything is removed.
            if (contact.Id == Guid.Empty)
                throw new ArgumentNullException("Id");

            // The local copy is removed before the server call, so a failing server call leaves
            // the contact gone locally but not on the server.
            await RemoveContactLocal(contact);
            
            await tochiApi.HideContact(contact.Id);
        }
    }
}
