/*
 * Content page whose layout comes entirely from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatConversationFormsPage : ContentPage
	{

		public ChatConversationFormsPage()
		{
			InitializeComponent();
		}
	}
}
