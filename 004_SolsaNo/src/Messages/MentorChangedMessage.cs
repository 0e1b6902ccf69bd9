/*
 * Message carrying the new Mentor object, stored exactly as the sender passes it, null included.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class MentorChangedMessage : MvxMessage
    {
        public Mentor Mentor { get; set; }

        public MentorChangedMessage(object sender, Mentor mentor) : base(sender)
        {
            Mentor = mentor;
        }
    }
}
