/*
 * Partial page class whose constructor only builds its XAML layout; XamlCompilation compiles that
 * XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Contacts
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditContactNotePage
    {
		public EditContactNotePage()
        {
            InitializeComponent();
		}
	}
}
