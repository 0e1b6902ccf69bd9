using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Recipes
{
    public class RecipesHomePageModel : BasePageModel
    {
    }
}
