/*
 * Defines a SearchBar subclass with an empty constructor, and a selector that picks a cell
 * template for each search result by its model type.
 */
using SolsaNo.Views.Cells;

using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class SearchBar : Xamarin.Forms.SearchBar
    {
        public SearchBar()
        {
        }
    }

    internal class SearchTemplateSelector : DataTemplateSelector
    {
        readonly DataTemplate OilDataTemplate;
        readonly DataTemplate UseDataTemplate;
        readonly DataTemplate RecipeSearchTemplate;
        readonly DataTemplate RecipeDataTemplate;

        /// <summary>
        /// All four templates are built once here and reused, so each selection only returns a
        /// shared instance.
        /// </summary>
        public SearchTemplateSelector()
        {
            OilDataTemplate = new DataTemplate(typeof(OilCell));
            UseDataTemplate = new DataTemplate(typeof(UseCell));
            RecipeSearchTemplate = new DataTemplate(typeof(Recipes.RecipeSearchCell));
            RecipeDataTemplate = new DataTemplate(typeof(RecipeCell));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Checks run in order; any other item, including null, gets the recipe search cell.
            if (item is Models.Oil)
                return OilDataTemplate;
            else if (item is Models.UseCategory)
                return UseDataTemplate;
            else if (item is Models.Recipe)
                return RecipeDataTemplate;
            else
                return RecipeSearchTemplate;
        }
    }

}
