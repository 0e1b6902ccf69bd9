using JalneRo.Dtos;
using TinyMessenger;

namespace CyroNo.Gui.Messges
{
    /// <summary>
    /// The chat user changed, e.g. after the app's user was updated.
    /// </summary>
    public class UserChangedMessage : ITinyMessage
    {
        public object Sender { get; private set; }

        public User User { get; private set; }

        public UserChangedMessage(object sender, User user)
        {
            Sender = sender;
            User = user;
        }
    }
}
