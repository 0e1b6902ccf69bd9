/*
 * Message carrying an unread count together with a flag derived from it.
 */
namespace SolsaNo.Messages
{
    public class UnreadCountUpdatedMessage : MvxMessage
    {
        public int UnreadCount { get; set; }

        public bool OverrideCurrentToNull { get; set; }

        public UnreadCountUpdatedMessage(object sender, int unreadCount, bool overrideCurrent = true) : base(sender)
        {
            UnreadCount = unreadCount;
            // The flag is true only when the count is 0 and overrideCurrent is true. For example,
            // (0, default) gives true, while (0, false) and (3, true) give false.
            OverrideCurrentToNull = unreadCount == 0 && overrideCurrent;
        }
    }
}
