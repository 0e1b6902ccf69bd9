/*
 * Payload-free signal that more recipes were loaded; only the sender is carried.
 */
namespace SolsaNo.Messages
{
    public class MoreRecipesLoadedMessage : MvxMessage
    {
        public MoreRecipesLoadedMessage(object sender) : base(sender)
        {
        }
    }
}
