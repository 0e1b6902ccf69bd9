/*
 * Message carrying the RecipeFilterType to apply, a type taken from the Recipes page model
 * namespace.
 */
using SolsaNo.PageModels.Recipes;

namespace SolsaNo.Messages
{
    public class ShowRecipeMessage : MvxMessage
    {
        public RecipeFilterType FilterType { get; set; }

        public ShowRecipeMessage(object sender, RecipeFilterType filterType) : base(sender)
        {
            FilterType = filterType;
        }
    }
}
