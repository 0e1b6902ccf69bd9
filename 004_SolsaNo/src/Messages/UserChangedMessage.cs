/*
 * Message carrying the changed User object, stored exactly as the sender passes it.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class UserChangedMessage : MvxMessage
    {
        public User User { get; set; }

        public UserChangedMessage(object sender, User user) : base(sender)
        {
            User = user;
        }
    }
}
