/*
 * Code-behind for a BasePage whose layout is loaded entirely from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Tutorial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UploadPhotoPage : BasePage
    {
        public UploadPhotoPage()
        {
            InitializeComponent();
        }
    }
}
