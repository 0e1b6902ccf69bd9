/*
 * Content view whose whole layout is defined in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Referral
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReferralTurorialView3 : ContentView
	{
		public ReferralTurorialView3 ()
		{
			// Without this call the view shows nothing.
			InitializeComponent ();
		}
	}
}
