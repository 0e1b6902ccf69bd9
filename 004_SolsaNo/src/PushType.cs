/*
 * Push message kinds with explicit values; Message is 0 even though it is listed second.
 */
namespace SolsaNo
{
    public enum PushType {
        ChatToMe = 1,
        Message = 0,
        ChatClearUnread = 2,
        ChatFromMe = 3,
        ContactConnected = 4,
        ContentUpdated = 5
    }
}
