/*
 * Code-behind for a ContentPopupView subclass whose constructor just builds its XAML-declared
 * content via InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRecipeTestimonialContentView : ContentPopupView
    {
        public AddRecipeTestimonialContentView()
        {
            InitializeComponent();
        }
    }
}
