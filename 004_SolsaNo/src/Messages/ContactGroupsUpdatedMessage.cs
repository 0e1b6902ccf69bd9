using System.Collections.Generic;
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast after a download, carrying the groups that arrived.
    /// </summary>
    public class ContactGroupsUpdatedMessage : MvxMessage
    {
        public IEnumerable<ContactGroup> Groups { get; set; }

        public ContactGroupsUpdatedMessage(object sender, IEnumerable<ContactGroup> groups) : base(sender)
        {
            Groups = groups;
        }
    }
}
