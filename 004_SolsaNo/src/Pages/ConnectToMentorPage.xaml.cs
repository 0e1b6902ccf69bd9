/*
 * Code-behind for a Xamarin.Forms page whose layout comes entirely from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectToMentorPage : ContentPage
    {
        public ConnectToMentorPage()
        {
            // Builds the XAML-declared controls; without it the page stays empty.
            InitializeComponent();
        }
    }
}
