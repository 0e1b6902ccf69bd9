/*
 * General message carrying one free-form string with the sender; the string is not interpreted
 * here.
 */
namespace SolsaNo.Messages
{
    public class SimpleMessage : MvxMessage
    {
        public string Message { get; set; }

        public SimpleMessage(object sender, string message) : base(sender)
        {
            Message = message;
        }
    }
}
