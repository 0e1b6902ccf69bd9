/*
 * Stack layout whose content comes entirely from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopUseCategoryView : StackLayout
    {
        public TopUseCategoryView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
