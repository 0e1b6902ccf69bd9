/*
 * Tutorial page that hides the navigation back button and wires its skip link to pop the current
 * modal page.
 */
using SolsaNo.ViewModels.Tutorial;
using static SolsaNo.ViewModels.Tutorial.ViewTutorialViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewTutorialPage : BasePage
    {
        public ViewTutorialPage() : base()
        {
            InitializeComponent();
            
            NavigationPage.SetHasBackButton(this, false);

            // This must follow InitializeComponent, which creates skipTutorialLink from the XAML.
            skipTutorialLink.Command = new Command(async () =>
            {
                await Navigation.PopModalAsync();
            });
        }
    }
}
