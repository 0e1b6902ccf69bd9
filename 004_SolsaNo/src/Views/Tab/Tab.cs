/*
 * Content view that starts hidden; each UpdateUI call flips its visibility.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
    public class Tab : ContentView, ITab
    {
        public Tab()
        {
            IsVisible = false;
        }

        public void UpdateUI()
        {
            IsVisible = !IsVisible;
        }
    }
}
