/*
 * Code-behind for a XAML-compiled page; its constructor only builds the XAML-defined UI.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolsaNo.Pages.Base;

namespace SolsaNo.Pages.Oils
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DilutionChartPage
	{
        public DilutionChartPage()
		{
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
		}
	}
}
