/*
 * A button used as a tab header, with size, font and text color taken from application resources;
 * UpdateUI replaces the text color with the given one.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
    public class Header : Button, IHeader
    {
        public Header()
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand;
            FontAttributes = FontAttributes.Bold;
            FontFamily = Application.Current.Resources["BoldTypeface"] as string;
            Padding = new Thickness(20, 10);
            TextColor = (Color)Application.Current.Resources["TextColor"];
        }

        public void UpdateUI(Color color)
        {
            TextColor = color;
        }
    }
}
