using System;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast when a contact is removed from the list.
    /// </summary>
    public class DeleteContactMessage : MvxMessage
    {
        public Guid ContactId { get; set; }

        public DeleteContactMessage(object sender, Guid contactId) : base(sender)
        {
            ContactId = contactId;
        }
    }
}
