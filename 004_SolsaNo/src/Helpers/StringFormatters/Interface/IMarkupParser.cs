/*
 * Turns raw text into Spans using a default formatter, and finds the first match for the settable
 * Markup.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.Interface
{
    public interface IMarkupParser
    {
        List<Span> GetFormattedText(string rawText, IFormatter defaultFormatter);
        string GetFirstMarkupMatch(string text);
        string Markup { get; set; }
    }
}
