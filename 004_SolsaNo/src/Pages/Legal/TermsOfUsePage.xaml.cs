/*
 * Code-behind for a page whose content comes entirely from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Legal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsOfUsePage : ContentPage
    {
        public TermsOfUsePage()
        {
            // Builds the layout declared in XAML for this page.
            InitializeComponent();
        }
    }
}
