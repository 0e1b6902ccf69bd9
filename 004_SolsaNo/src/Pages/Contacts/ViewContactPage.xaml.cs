/*
 * Code-behind that only loads its layout, compiled from XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Contacts
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ViewContactPage : ContentPage
	{
		public ViewContactPage()
		{
			InitializeComponent();
		}
	}
}
