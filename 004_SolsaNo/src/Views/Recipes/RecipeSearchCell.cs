/*
 * A list cell showing a search suggestion's text, colored from the app's shared resources and
 * updated whenever its binding context changes.
 */
using SolsaNo.Models.Search;
using Xamarin.Forms;

namespace SolsaNo.Views.Recipes
{
    internal class RecipeSearchCell : TextCell
    {
        public RecipeSearchCell()
        {
            // Force text color to be non-transparent
            TextColor = (Color)Application.Current.Resources["TextColor"];
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context or one that is not a Suggestion leaves Text null.
            Text = (BindingContext as SuggesterResult.Suggestion)?.SearchText;
        }
    }
}
