/*
 * Code-behind that builds a Xamarin.Forms master-detail page from its XAML markup.
 */
using Xamarin.Forms;

namespace SolsaNo.Pages
{
    public partial class HomeMasterDetailPage : MasterDetailPage
    {
        public HomeMasterDetailPage()
        {
            // Loads the XAML layout, so it must run before named elements are used.
            InitializeComponent();
        }
    }
}
