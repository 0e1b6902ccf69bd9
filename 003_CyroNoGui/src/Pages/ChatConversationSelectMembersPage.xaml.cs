using CyroNo.Gui.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	public partial class ChatConversationSelectMembersPage : ContentPage
	{
		/// <summary>
		/// The people to start a conversation with; tapping a row or its switch picks it.
		/// </summary>
		public ChatConversationSelectMembersPage()
		{
			InitializeComponent();
		}

		void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			var member = (ChatConversationSelectMembersPageModel.Member)e.Item;
			member.IsSelected = !member.IsSelected;
		}
	}
}
