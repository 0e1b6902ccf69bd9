/*
 * Loads the compiled XAML layout, then sets the back-button title shown on pages pushed from this
 * one.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowShareMessagePage : ContentPage
    {
        public ShowShareMessagePage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "");
        }
    }
}
