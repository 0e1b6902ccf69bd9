/*
 * Downloads contacts through the base download service and the contact DAL. It adds each contact's
 * AboutMe note during conversion, then announces the full stored contact list with
 * ContactsUpdatedMessage.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Messages;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    /// <summary>
    /// A contact's "AboutMe" is kept as its first note, which cannot be edited (ContactService.InsertAboutMeNote).
    /// </summary>
    public class ContactDownloadService : BaseDownloadDataService<Contact>
    {
        public ContactDownloadService(IContactDAL dal) : base(dal)
        {
        }

        protected override IEnumerable<Contact> Convert(object data)
        {
            // Anything other than a contact sequence becomes null. The loop then runs over an
            // empty list and null is returned.
            var contacts = data as IEnumerable<Contact>;

            foreach (var contact in contacts ?? new List<Contact>())
                ContactService.InsertAboutMeNote(contact);

            return contacts;
        }

        protected override async Task PublishAsync()
        {
            Messenger.Instance.Publish(new ContactsUpdatedMessage(this, await dal.GetAllAsync()));
        }
    }
}
