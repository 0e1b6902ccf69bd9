/*
 * Code-behind that only loads the page's layout, compiled from its XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowProfilePage : ContentPage
    {
        public ShowProfilePage()
        {
            InitializeComponent();
        }
    }
}
