/*
 * Code-behind for a Xamarin.Forms list cell built from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Chat = BravoTix.Client.Chat;

namespace SolsaNo.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactCellFirstLast : ViewCell
	{
		public ContactCellFirstLast ()
		{
			// Loads the XAML-declared layout, so this call must precede any access to named child
			// controls.
			InitializeComponent ();
		}
	}
}
