/*
 * Xamarin.Forms page with no code beyond loading its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlankPage : ContentPage
    {


        public BlankPage()
        {
            // Builds the XAML-declared elements; without it the page stays empty.
            InitializeComponent();
        }
    }
}
