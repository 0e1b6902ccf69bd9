/*
 * Code-behind for a compiled XAML cell that extends ContactPropertyCell; the constructor loads its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPhoneCell : SolsaNo.Views.Contacts.ContactPropertyCell {
        public ContactPhoneCell() {
            // Builds the XAML-declared elements, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
