using SolsaNo.Models;
using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Recipes
{
    /// <summary>
    /// Picks a use for the recipe being edited.
    /// </summary>
    class AddUsePageModel : BaseSelectionPageModel<UseCategory>
    {
    }
}
