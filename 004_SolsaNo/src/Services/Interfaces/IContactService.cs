/*
 * Contact download for a user since a timestamp, Local-suffixed reads, saves and removal, single
 * and bulk saves, mentor-code connection, id lookups and hiding.
 */
using SolsaNo.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IContactService
    {
        Task<bool> DownloadContacts(Guid userId, DateTimeOffset dateTime);
        Task<List<Contact>> GetContactsLocal();
        Task<Contact> SaveContact(Contact contact);
        Task<IEnumerable<Contact>> SaveLocalContacts(IEnumerable<Contact> contacts);
        Task<Contact> ConnectWithMentorCode(string code);
        Task<Contact> GetContactLocalByUserId(Guid userId);
        /// <summary>
        /// OnContactUpdated is overloaded: this one is asynchronous and takes an id, while the next
        /// is synchronous and takes the Contact itself.
        /// </summary>
        Task<Contact> OnContactUpdated(Guid id);
        Contact OnContactUpdated(Contact contact);
        Task HideContact(Contact contact);
        Task<Contact> GetContactByContactId(Guid contactId);
        Task<bool> SaveContactLocal(Contact contact);
        Task RemoveContactLocal(Contact contact);
    }
}
