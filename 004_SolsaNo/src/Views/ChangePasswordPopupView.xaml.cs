/*
 * Code-behind for a popup page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPopupView : PopupPage
    {
        public ChangePasswordPopupView()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
