using SolsaNo.Models;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast when a contact group was changed.
    /// </summary>
    public class ContactGroupUpdatedMessage : MvxMessage
    {
        public ContactGroup Group { get; set; }

        public ContactGroupUpdatedMessage(object sender, ContactGroup group) : base(sender)
        {
            Group = group;
        }
    }
}
