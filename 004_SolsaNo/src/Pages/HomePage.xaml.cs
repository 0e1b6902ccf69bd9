/*
 * Loads the home layout, then moves a mentor home page's content into the mentorHome slot.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();

            // A mentor's home shows MentorHomePage's content.
            var mentorHomePage = new MentorHomePage();
            var content = mentorHomePage.Content;
            // The content is detached first, so that it has only one parent, the new slot.
            mentorHomePage.Content = null;
            mentorHome.Content = content;
        }
    }
}
