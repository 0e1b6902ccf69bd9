/*
 * Xamarin.Forms content view with build-time compiled XAML; its constructor only loads that
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Referral
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ReferralTurorialView4 : ContentView
	{
		public ReferralTurorialView4 ()
		{
			InitializeComponent ();
		}
	}
}
