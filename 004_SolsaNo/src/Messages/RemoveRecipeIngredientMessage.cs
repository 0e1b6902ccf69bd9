/*
 * Message carrying the RecipeIngredient to remove, exposed as a public field rather than a
 * property.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class RemoveRecipeIngredientMessage : MvxMessage
    {
        public RecipeIngredient RecipeIngredient;

        public RemoveRecipeIngredientMessage(object sender, RecipeIngredient ingredient) : base(sender)
        {
            RecipeIngredient = ingredient;
        }
    }
}
