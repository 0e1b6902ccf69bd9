/*
 * Code-behind for a plain ContentPage, not a BasePage, built only from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolsaNo.Views.Tutorial;

namespace SolsaNo.Pages.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectInterestPage : ContentPage
    {
        public SelectInterestPage()
        {
            InitializeComponent();
        }
    }
}
