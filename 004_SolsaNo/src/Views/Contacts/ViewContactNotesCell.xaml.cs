/*
 * Code-behind for a list cell whose child views come from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewContactNotesCell : ViewCell
    {
        public ViewContactNotesCell()
        {
            InitializeComponent();
        }
    }
}
