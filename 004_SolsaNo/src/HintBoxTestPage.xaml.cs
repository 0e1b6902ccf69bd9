/*
 * A Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HintBoxTestPage : ContentPage
	{
		public HintBoxTestPage()
		{
			// Builds the page's controls from its XAML markup.
			InitializeComponent();
		}
	}
}
