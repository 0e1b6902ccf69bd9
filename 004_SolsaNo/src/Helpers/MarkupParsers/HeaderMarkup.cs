using SolsaNo.Helpers.MarkupParsers.Interface;
using Xamarin.Forms;

namespace SolsaNo.Helpers.MarkupParsers
{
    /// <summary>
    /// A line starting with "#" is a header: the rest of the line in bold.
    /// </summary>
    public class HeaderMarkup : IMarkup
    {
        public bool IsMatch(string line)
        {
            return line.StartsWith("#");
        }

        public Span GetSpan(string line)
        {
            return new Span { Text = line.TrimStart('#').Trim(), FontAttributes = FontAttributes.Bold };
        }

        public View GetView(string line)
        {
            return new Label { FormattedText = new FormattedString { Spans = { GetSpan(line) } } };
        }
    }
}
