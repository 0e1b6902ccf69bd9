/*
 * Internal message with no payload beyond its sender, deriving from MvxMessage like the others.
 */
namespace SolsaNo.Messages
{
    internal class ShowReferralProgramPage : MvxMessage
    {
        public ShowReferralProgramPage(object sender) : base(sender)
        {
        }
    }
}
