/*
 * Wizard step for the general details; it adds nothing to the base step class.
 */
using SolsaNo.Models;

namespace SolsaNo.PageModels.Recipes
{
    public class AddRecipeGeneralViewModel : BaseRecipePageViewModel
    {
        public AddRecipeGeneralViewModel(Recipe recipe, AddRecipePageModel pageModel) : base(recipe, pageModel)
        {
        }
    }
}
