/*
 * Turns raw text into a FormattedString in which text wrapped in === pairs takes the highlight
 * colour and the rest keeps the label's own look. The constructor builds one parser with a single
 * colour formatter, and FormatText reuses that parser on every call.
 */
using SolsaNo.Helpers.StringFormatters.Formatters;
using SolsaNo.Helpers.StringFormatters.Interface;
using SolsaNo.Helpers.StringFormatters.MarkupParsers;
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters
{
    /// <summary>
    /// Shows text between === pairs in the highlight colour.
    /// </summary>
    public class HighlightStringFormatter : IStringFormatter
    {
        readonly EqualsMarkupParser parser;

        public HighlightStringFormatter(Color highlightColor)
        {
            parser = new EqualsMarkupParser { Markup = "===" };
            parser.Formatters.Add(new FontColorFormatter { Color = highlightColor });
        }

        public FormattedString FormatText(string rawText)
        {
            var formatted = new FormattedString();
            // DefaultFormatter returns each span unchanged, so unmarked text keeps the label's own
            // colour and font.
            foreach (var span in parser.GetFormattedText(rawText, new DefaultFormatter()))
                formatted.Spans.Add(span);
            return formatted;
        }
    }
}
