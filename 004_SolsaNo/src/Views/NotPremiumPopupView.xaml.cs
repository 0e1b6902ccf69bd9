/*
 * Popup page built from compiled XAML that stays open when the user taps its background, because
 * the background-click override returns false.
 */
using ImageCircle.Forms.Plugin.Abstractions;
using SolsaNo.Models;
using SolsaNo.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotPremiumPopupView : PopupPage
    {
        public NotPremiumPopupView()
        {
            InitializeComponent();
        }

        protected override bool OnBackgroundClicked()
        {
            return false;
        }
    }
}
