/*
 * Code-behind for a XAML page, compiled at build time, that only loads its markup.
 */
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Referral
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReferralHomePage : SolsaNo.Pages.Base.ContentPage
    {
        public ReferralHomePage()
        {
            // Builds the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
