/*
 * Message carrying the RecipeIngredient for the add-ingredient view; the property stays settable
 * and is not checked for null.
 */
using SolsaNo.Models;

namespace SolsaNo.Messages
{
    public class ShowAddRecipeAddIngredientMessage : MvxMessage
    {
        public RecipeIngredient Ingredient { get; set; }

        public ShowAddRecipeAddIngredientMessage(object sender, RecipeIngredient ingredient) : base(sender)
        {
            Ingredient = ingredient;
        }
    }
}
