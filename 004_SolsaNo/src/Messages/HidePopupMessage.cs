namespace SolsaNo.Messages
{
    /// <summary>
    /// Asks the popup host to close the popup that Sender shows, or the top one.
    /// </summary>
    public class HidePopupMessage : MvxMessage
    {
        public HidePopupMessage(object sender) : base(sender)
        {
        }
    }
}
