/*
 * Declares one void call that receives a new unread count.
 */
namespace SolsaNo.Services.Interfaces
{
    public interface IUnreadCountService
    {
        void UpdateUnreadCount(int unreadCount);
    }
}
