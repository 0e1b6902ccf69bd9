/*
 * Defines a compiled-XAML content page that loads its markup when constructed, and an empty
 * internal BaseSelectionPage subclass.
 */
using SolsaNo.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Recipes {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AddEditIngredientPageiOS : Xamarin.Forms.ContentPage {
		public AddEditIngredientPageiOS () {
			// Builds the controls declared in the paired XAML.
			InitializeComponent ();
		}
	}

  internal class AddIngredientPage : BaseSelectionPage {
    public AddIngredientPage(){
    }
  }
}
