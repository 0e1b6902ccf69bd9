/*
 * Code-behind for a BasePage whose content comes solely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoPreviewPage : BasePage
    {
        public PhotoPreviewPage()
        {
            InitializeComponent();
        }
    }
}
