/*
 * Loads the compiled layout and passes toolbar search text to the oil page model, which must be
 * the binding context for the cast.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolsaNo.PageModels.Oils;

namespace SolsaNo.Pages.Oils
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OilHomePage : Base.ContentPage
    {
        public OilHomePage()
        {
            InitializeComponent();
            OnSearchTextChanged = text => ((OilHomePageModel)BindingContext).SearchText = text;
        }
    }
}
