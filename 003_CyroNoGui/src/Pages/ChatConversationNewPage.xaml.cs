using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChatConversationNewPage : ContentPage
	{
		/// <summary>
		/// Messages, the attachment strip and the text box from the XAML; on Android a renderer draws the page instead.
		/// </summary>
		public ChatConversationNewPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Close leaves the new-conversation path, which is modal; a conversation pushed from the list has none.
			if (Navigation.ModalStack.Count == 0)
				ToolbarItems.Clear();
		}
	}
}
