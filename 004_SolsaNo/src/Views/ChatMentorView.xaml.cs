/*
 * Code-behind for a XAML-defined view; its constructor only builds the compiled markup.
 */
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ChatMentorView : ContentView
    {

		

        public ChatMentorView()
        {
            // Creates the markup's elements, so named elements stay null until this runs.
            InitializeComponent ();
        }
    }
}
