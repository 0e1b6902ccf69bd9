/*
 * Push kinds with explicit values; Message is 0, so an unset PushType field reads as Message.
 */
namespace JalneRo.Dtos
{
    public enum PushType
    {
        ChatToMe = 1,
        Message = 0,
        ChatClearUnread = 2,
        ChatFromMe = 3,
        ContactConnected = 4,
        ContentUpdated = 5
    }
}
