// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown above the others while on PopupNavigation's stack.
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }

        // True closes the popup when the area around it is tapped.
        protected virtual bool OnBackgroundClicked()
        {
            return true;
        }

        // The phone calls this for a tap outside the popup.
        public void SendBackgroundClick()
        {
            if (OnBackgroundClicked())
                PopupNavigation.RemovePageAsync(this);
        }
    }
}
