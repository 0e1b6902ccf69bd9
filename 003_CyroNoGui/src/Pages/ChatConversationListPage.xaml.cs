using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyroNo.Gui.Pages
{
	public partial class ChatConversationListPage : ContentPage
	{
		/// <summary>
		/// The XAML holds only an empty AbsoluteLayout, myGrid, so any content comes from code.
		/// </summary>
		public ChatConversationListPage()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
		}
	}
}
