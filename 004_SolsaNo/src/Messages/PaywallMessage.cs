/*
 * Message carrying a PaywallMessageAction value chosen by the sender; the property stays settable
 * afterwards.
 */
namespace SolsaNo.Messages
{
    public class PaywallMessage : MvxMessage
    {
        public PaywallMessageAction Action { get; set; }

        public PaywallMessage(object sender, PaywallMessageAction action) : base(sender)
        {
            Action = action;
        }
    }
}
