/*
 * Payload-free request to show the referral home; only the sender is carried.
 */
namespace SolsaNo.Messages
{
    public class ShowReferralHomeMessage : MvxMessage
    {
        public ShowReferralHomeMessage(object sender) : base(sender)
        {
        }
    }
}
