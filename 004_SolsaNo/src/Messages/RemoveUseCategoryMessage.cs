/*
 * Message carrying the UseCategory to remove, stored exactly as the sender passes it.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class RemoveUseCategoryMessage : MvxMessage
    {
        public UseCategory Use { get; set; }

        public RemoveUseCategoryMessage(object sender, UseCategory use) : base(sender)
        {
            Use = use;
        }
    }
}
