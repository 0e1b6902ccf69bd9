/*
 * Sets the span's font family to FontFamily and returns that same span, so a parser can chain it
 * with other formatters.
 */
using SolsaNo.Helpers.StringFormatters.Interface;
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.Formatters
{
    public class FontFamilyFormatter : IFormatter
    {
        public string FontFamily { get; set; }

        public Span Format(Span span)
        {
            span.FontFamily = FontFamily;
            return span;
        }
    }
}
