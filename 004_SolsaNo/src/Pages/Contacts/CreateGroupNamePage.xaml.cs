/*
 * Popup page code-behind that only loads its XAML-compiled layout.
 */
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Contacts
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CreateGroupNamePage : Views.PopupPage
	{
		public CreateGroupNamePage()
		{
			InitializeComponent();
		}
	}
}
