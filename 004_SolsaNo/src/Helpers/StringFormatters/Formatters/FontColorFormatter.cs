/*
 * Sets the span's text colour to Color and returns that same span, so a parser can chain it with
 * other formatters.
 */
using SolsaNo.Helpers.StringFormatters.Interface;
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.Formatters
{
    public class FontColorFormatter : IFormatter
    {
        public Color Color { get; set; }

        public Span Format(Span span)
        {
            span.TextColor = Color;
            return span;
        }
    }
}
