/*
 * Converts raw text into a single Xamarin.Forms FormattedString.
 */
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.Interface
{
    public interface IStringFormatter
    {
        FormattedString FormatText(string rawText);
    }
}
