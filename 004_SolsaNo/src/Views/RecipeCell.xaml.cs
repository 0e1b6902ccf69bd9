/*
 * Code-behind for a Xamarin.Forms list cell whose layout is defined in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    public partial class RecipeCell : ViewCell
    {
        public RecipeCell()
        {
            // Builds the XAML-declared content; named elements are usable only afterwards.
            InitializeComponent();
        }
    }
}
