/*
 * Holds the app's shared Xamarin.Forms palette and border size as plain static fields that any
 * code can reassign, plus an extension that turns a Color back into a hex string.
 */
using Xamarin.Forms;
namespace SolsaNo
{
    public static class Colors
    {
        public static Color PrimaryColor = Color.FromHex("33D5AD");
        public static Color AccentColor = Color.FromHex("#BE95F4");
        public static Color TextColor = Color.FromHex("#989898");
        public static Color ClearButtonBorderColor = Color.FromHex("#8DA2A8");
        public static Color PageBackgroundColor = Color.FromHex("FAFBFC");
        public static Color ChatPicBorderColor = Color.FromHex("#CCCCCC");
        public static Color PlaceholderColor = Color.FromHex("E6E7E8");
        public static int ChatPicBorderSize = 10;

        /// <summary>
        /// Scales each 0–1 channel by 255 and truncates it, then writes alpha first as #AARRGGBB;
        /// for example, opaque white gives #FFFFFFFF and a red channel of 0.5 becomes 127, written
        /// 7F.
        /// </summary>
        public static string ToHex(this Color color)
        {
            var red = (int)(color.R * 255);
            var green = (int)(color.G * 255);
            var blue = (int)(color.B * 255);
            var alpha = (int)(color.A * 255);
            var hex = $"#{alpha:X2}{red:X2}{green:X2}{blue:X2}";

            return hex;
        }
    }
}
