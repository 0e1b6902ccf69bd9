/*
 * Message carrying a changed Recipe. Deleted defaults to false, so the sender must pass true to
 * flag a deletion.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class RecipeChangedMessage : MvxMessage
    {
        public Recipe Recipe { get; set; }

        public bool Deleted { get; set; }

        public RecipeChangedMessage(object sender, Recipe recipe, bool deleted = false) : base(sender)
        {
            Recipe = recipe;
            Deleted = deleted;
        }
    }
}
