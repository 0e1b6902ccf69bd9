/*
 * Wizard step for the ingredients; it adds nothing to the base step class.
 */
using SolsaNo.Models;

namespace SolsaNo.PageModels.Recipes
{
    public class AddRecipeIngredientsViewModel : BaseRecipePageViewModel
    {
        public AddRecipeIngredientsViewModel(Recipe recipe, AddRecipePageModel pageModel) : base(recipe, pageModel)
        {
        }
    }
}
