using SolsaNo.Messages;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    /// <summary>
    /// Tells the tab bar the chat's unread count.
    /// </summary>
    public class UnreadCountService : IUnreadCountService
    {
        public void UpdateUnreadCount(int unreadCount)
        {
            Messenger.Instance.Publish(new UnreadCountUpdatedMessage(this, unreadCount));
        }
    }
}
