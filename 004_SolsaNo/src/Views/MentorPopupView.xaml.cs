/*
 * Popup page code-behind whose compiled XAML layout is built by the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MentorPopupView : PopupPage
	{
		public MentorPopupView ()
		{
			InitializeComponent ();
		}
	}
}
