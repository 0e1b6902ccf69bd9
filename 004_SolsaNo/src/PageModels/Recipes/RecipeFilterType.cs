/*
 * Recipe list filters, with Newest as the zero default value.
 */
namespace SolsaNo.PageModels.Recipes
{
    public enum RecipeFilterType
    {
        Newest,
        UseCategory,
        Favorite,
        Mine,
        OnlySearch,
    }
}
