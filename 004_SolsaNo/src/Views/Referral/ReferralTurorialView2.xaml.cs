/*
 * Code-behind for a build-time compiled XAML content view whose constructor just loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Referral
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReferralTurorialView2 : ContentView
	{
		public ReferralTurorialView2 ()
		{
			// Creates the elements declared in XAML; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
