using SolsaNo.Models;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast when a new contact group was saved.
    /// </summary>
    public class ContactGroupCreatedMessage : MvxMessage
    {
        public ContactGroup Group { get; set; }

        public ContactGroupCreatedMessage(object sender, ContactGroup group) : base(sender)
        {
            Group = group;
        }
    }
}
