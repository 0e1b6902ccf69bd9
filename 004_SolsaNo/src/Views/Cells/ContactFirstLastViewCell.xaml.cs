/*
 * Code-behind for a Xamarin.Forms list cell whose XAML the attribute below compiles at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactFirstLastViewCell : ViewCell
    {
        public ContactFirstLastViewCell()
        {
            InitializeComponent();
        }
    }
}
