using SolsaNo.Effects;
using SolsaNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
	/// <summary>
	/// Recipe card.  Shows recipe title, ingredients, instructions, upvotes
	/// </summary>
	public partial class RecipeCard : ContentView
    {
        private Recipe Recipe
        {
            // Null when the binding context is unset or is not a Recipe.
            get => BindingContext as Recipe;
        }

		public RecipeCard ()
		{
			InitializeComponent ();
		}
	}
}
