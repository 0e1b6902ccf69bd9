using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Section header: bold text on the group header band.
    /// </summary>
    public class HomePageHeader : Label
    {
        public HomePageHeader()
        {
            Padding = new Thickness(20, 8);
            FontSize = 15;
            VerticalTextAlignment = TextAlignment.Center;
            SetDynamicResource(FontFamilyProperty, "BoldTypeface");
            SetDynamicResource(BackgroundColorProperty, "GroupHeaderColor");
        }
    }
}
