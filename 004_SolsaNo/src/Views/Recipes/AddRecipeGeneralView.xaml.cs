/*
 * Xamarin.Forms content view code-behind; its constructor only loads the XAML-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
    public partial class AddRecipeGeneralView : ContentView
    {
        public AddRecipeGeneralView()
        {
            InitializeComponent();
        }
    }
}
