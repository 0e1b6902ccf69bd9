using CyroNo.Gui.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	public partial class ChatConversationListPage : ContentPage
	{
		/// <summary>
		/// The XAML lays out the search, placeholder and channel rows; a row tap opens its conversation.
		/// </summary>
		public ChatConversationListPage()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
		}

		void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			((ChatConversationListPageModel)BindingContext).ConversationClickedCommand.Execute(e.Item);
		}
	}
}
