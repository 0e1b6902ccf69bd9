/*
 * Enumerations shared by the models: channel kinds, message delivery states and message content
 * kinds.
 */
namespace BravoTix.Common
{
    public enum ChannelType
    {
        OneOnOne,
        Group
    }

    public enum MessageStatus
    {
        // these are ordered specifially.
        Sent,
        Sending,
        Failed
    }


    public enum MessageType
    {
        Text,
        Image,
        File,
        Custom
    }
}
