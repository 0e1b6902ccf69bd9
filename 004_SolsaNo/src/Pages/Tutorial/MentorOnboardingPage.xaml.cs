/*
 * Loads a BasePage's compiled XAML, then puts a tap recognizer on its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MentorOnboardingPage : BasePage
    {
        public MentorOnboardingPage()
        {
            InitializeComponent();
            
            // Must follow InitializeComponent, which sets pageLayout; the command's empty lambda
            // makes taps run nothing.
            pageLayout.GestureRecognizers.Add(new TapGestureRecognizer
                                              {
                                                  Command = new Command(() => {})
                                              });
        }
    }
}
