/*
 * Page deriving from Base.ContentPage, whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolsaNo.PageModels;
using SolsaNo.Pages.Base;

namespace SolsaNo.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OilDetailPage : Base.ContentPage
    {
        public OilDetailPage()
        {
            // Builds the XAML-defined content; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
