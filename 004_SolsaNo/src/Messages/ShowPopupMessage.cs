/*
 * Message asking for a popup, given either a plain View or a whole PopupPage. Both arguments
 * default to null, and the constructor requires neither.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace SolsaNo.Messages
{
    public class ShowPopupMessage : MvxMessage
    {
        public View Content { get; set; }

        public PopupPage ContentPage { get; set; }

        public ShowPopupMessage(object sender, View content = null, PopupPage contentPage = null) : base(sender)
        {
            Content = content;
            ContentPage = contentPage;
        }
    }
}
