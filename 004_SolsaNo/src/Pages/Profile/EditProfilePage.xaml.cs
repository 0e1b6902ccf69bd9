/*
 * Xamarin.Forms page whose constructor builds its compiled XAML and sets an empty back-button
 * title.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditProfilePage : ContentPage
    {
        public EditProfilePage()
        {
            InitializeComponent();
            // An empty title means pages pushed on top of this one show a back button without
            // text.
            NavigationPage.SetBackButtonTitle(this, string.Empty);
        }
    }
}
