namespace SolsaNo.Messages
{
    /// <summary>
    /// Broadcast once the current user is connected to a mentor.
    /// </summary>
    public class ConnectedToMentorMessage : MvxMessage
    {
        public ConnectedToMentorMessage(object sender) : base(sender)
        {
        }
    }
}
