/*
 * Contact group download by timestamp, create, update and delete operations, and a read of the
 * groups held locally; create and update return the resulting group.
 */
using SolsaNo.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IContactGroupService
    {
        Task<bool> DownloadGroupContacts(DateTimeOffset dateTime);
        Task<ContactGroup> CreateContactGroup(ContactGroup contactGroup);
        Task<ContactGroup> UpdateContactGroup(ContactGroup contactGroup);
        Task DeleteContactGroup(ContactGroup contactGroup);
        Task<IEnumerable<ContactGroup>> GetContactGroupsLocal();
    }
}
