using SolsaNo.Models;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast when a contact was saved or changed.
    /// </summary>
    public class ContactChangedMessage : MvxMessage
    {
        public Contact Contact { get; set; }

        public ContactChangedMessage(object sender, Contact contact) : base(sender)
        {
            Contact = contact;
        }
    }
}
