/*
 * Code-behind for a Xamarin.Forms list cell whose layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Cells
{
    public partial class ContactCellLastFirst : ViewCell
    {
        public ContactCellLastFirst()
        {
            // Builds the cell's controls from its XAML markup.
            InitializeComponent();
        }
    }
}
