using System.Collections.Generic;
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast after a download, carrying every stored contact.
    /// </summary>
    public class ContactsUpdatedMessage : MvxMessage
    {
        public IEnumerable<Contact> Contacts { get; set; }

        public ContactsUpdatedMessage(object sender, IEnumerable<Contact> contacts) : base(sender)
        {
            Contacts = contacts;
        }
    }
}
