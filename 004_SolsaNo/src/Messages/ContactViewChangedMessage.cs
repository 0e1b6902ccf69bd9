using System;

namespace SolsaNo.Messages
{
    /// <summary>
    /// Asks the contacts list to show the contact of the user with UserId.
    /// </summary>
    public class ContactViewChangedMessage : MvxMessage
    {
        public Guid UserId { get; set; }

        public ContactViewChangedMessage(object sender, Guid userId) : base(sender)
        {
            UserId = userId;
        }
    }
}
