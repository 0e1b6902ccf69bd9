using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	public partial class ChatConversationSelectMembersPage : ContentPage
	{
		/// <summary>
		/// The XAML declares no content, so this page renders empty.
		/// </summary>
		public ChatConversationSelectMembersPage()
		{
			InitializeComponent();
		}
	}
}
