/*
 * Message carrying a refreshed User. It has the same shape as UserChangedMessage but is a separate
 * type, subscribed to on its own.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class UserRefreshedMessage : MvxMessage
    {
        public User User { get; set; }
        public UserRefreshedMessage(object sender, User user) : base(sender)
        {
            User = user;
        }
    }
}
