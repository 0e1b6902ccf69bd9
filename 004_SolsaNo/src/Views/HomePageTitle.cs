/*
 * Label for a centred page title: size 24 with padding of 20 all round. The semibold typeface and
 * PrimaryColor text come from dynamic resources.
 */
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Large centred page title.
    /// </summary>
    public class HomePageTitle : Label
    {
        public HomePageTitle()
        {
            Padding = new Thickness(20, 20);
            FontSize = 24;
            HorizontalTextAlignment = TextAlignment.Center;
            SetDynamicResource(FontFamilyProperty, "SemiboldTypeface");
            SetDynamicResource(TextColorProperty, "PrimaryColor");
        }
    }
}
