using SolsaNo.Models;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast when a contact arrives that the list does not have yet.
    /// </summary>
    public class AddContactMessage : MvxMessage
    {
        public Contact Contact { get; set; }

        public AddContactMessage(object sender, Contact contact) : base(sender)
        {
            Contact = contact;
        }
    }
}
