/*
 * Internal message carrying the UseCategory to show, stored exactly as the sender passes it.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    internal class ShowUseMessage : MvxMessage
    {
        public UseCategory UseCategory { get; set; }

        public ShowUseMessage(object sender, UseCategory useCategory) : base(sender)
        {
            UseCategory = useCategory;
        }
    }
}
