/*
 * Partial page class whose constructor only builds the XAML-defined layout, which is compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Contacts
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditContactAddressPage
    {
		public EditContactAddressPage()
        {
            InitializeComponent();
		}
	}
}
