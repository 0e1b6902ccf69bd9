using System;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast when the contact group with Id was deleted.
    /// </summary>
    public class ContactGroupDeleteMessage : MvxMessage
    {
        public Guid Id { get; set; }

        public ContactGroupDeleteMessage(object sender, Guid id) : base(sender)
        {
            Id = id;
        }
    }
}
