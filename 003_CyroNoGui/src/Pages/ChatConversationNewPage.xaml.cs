using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatConversationNewPage : ContentPage
	{
		/// <summary>
		/// The XAML declares no content, so this page renders empty.
		/// </summary>
		public ChatConversationNewPage()
		{
			InitializeComponent();
		}
	}
}
