/*
 * Shows the referral tutorial as a popup that stays open when the area around it is tapped.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Referral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferralTutorialPage : PopupPage
    {
        public ReferralTutorialPage()
        {
            // Builds the page's content from its compiled XAML markup.
            this.InitializeComponent();
        }

        protected override bool OnBackgroundClicked()
        {
            // disable background click to close
            return false;
        }
    }
}
