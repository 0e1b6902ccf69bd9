/*
 * Code-behind for a contact property cell whose layout is compiled from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactEmailCell : Contacts.ContactPropertyCell
	{
		public ContactEmailCell()
		{
			// Loads the controls declared in the matching XAML markup.
			InitializeComponent();
		}
	}
}
