/*
 * Button that takes its border colour from the "ClearButtonBorderColor" application resource.
 */
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class ClearButton : Button
    {
        public ClearButton() {
            this.BorderColor = (Color)Application.Current.Resources["ClearButtonBorderColor"];
        }
    }
}
