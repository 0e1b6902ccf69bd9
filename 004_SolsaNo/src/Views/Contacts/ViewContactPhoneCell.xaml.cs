/*
 * Code-behind for a list cell; its XAML layout is compiled and loaded by the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewContactPhoneCell : ViewCell
    {
        public ViewContactPhoneCell()
        {
            InitializeComponent();
        }
	}
}
