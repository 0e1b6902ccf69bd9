/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditShareMessagePage : ContentPage
    {
        public EditShareMessagePage()
        {
            // Builds the XAML-declared controls, so named elements are only usable after this
            // call.
            InitializeComponent();
        }
    }
}
