/*
 * Code-behind for a compiled-XAML content view; its constructor only builds the controls declared
 * in markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgeDilutionView : ContentView
    {
        public AgeDilutionView()
        {
            InitializeComponent();
        }
    }
}
