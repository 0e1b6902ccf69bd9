/*
 * XAML-compiled ViewCell whose layout lives in XAML; this code-behind only builds it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewContactAddressCell : ViewCell
    {
        public ViewContactAddressCell()
        {
            InitializeComponent();
        }
    }
}
