/*
 * Xamarin.Forms page whose whole content comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MentorHomePage : ContentPage
	{
		public MentorHomePage()
		{
			// Creates the XAML-declared controls, which exist only after this call.
			InitializeComponent();
		}
	}
}
