/*
 * Logout message whose ShouldConfirm stays true unless the sender passes false.
 */
namespace SolsaNo.Messages
{
    public class LogoutMessage : MvxMessage
    {
        public bool ShouldConfirm { get; set; }

        public LogoutMessage(object sender, bool shouldConfirm = true) : base(sender)
        {
            ShouldConfirm = shouldConfirm;
        }
    }
}
