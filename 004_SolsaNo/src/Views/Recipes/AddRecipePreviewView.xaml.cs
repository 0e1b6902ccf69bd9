/*
 * Code-behind for a StackLayout preview whose constructor just loads its XAML-compiled layout
 * through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRecipePreviewView : StackLayout
    {
        public AddRecipePreviewView()
        {
            InitializeComponent();
        }
    }
}
