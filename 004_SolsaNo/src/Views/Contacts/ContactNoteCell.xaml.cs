/*
 * XAML-compiled list cell that derives from the abstract ContactPropertyCell rather than directly
 * from ViewCell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactNoteCell : ContactPropertyCell
    {
        public ContactNoteCell()
        {
            // Builds the compiled XAML layout; elements named in XAML stay null until this runs.
            InitializeComponent();
        }
    }
}
