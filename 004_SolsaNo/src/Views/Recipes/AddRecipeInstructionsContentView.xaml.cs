/*
 * Code-behind whose constructor loads the view's XAML-compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddRecipeInstructionsContentView : ContentPopupView {
		public AddRecipeInstructionsContentView () {
			// Creates the XAML-declared elements; named elements are null until this runs.
			InitializeComponent ();
		}
	}
}
