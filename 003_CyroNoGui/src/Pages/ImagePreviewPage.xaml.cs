/*
 * Content page whose whole layout comes from its build-time compiled XAML, loaded in the
 * constructor.
 */
using Syncfusion.SfImageEditor.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImagePreviewPage : ContentPage
	{
		public ImagePreviewPage()
		{
			InitializeComponent();
		}
	}
}
