using SolsaNo.Helpers.MarkupParsers.Interface;
using Xamarin.Forms;

namespace SolsaNo.Helpers.MarkupParsers
{
    /// <summary>
    /// A line starting with "* " or "- " is a list item, shown after a bullet.
    /// </summary>
    public class BulletMarkup : IMarkup
    {
        public bool IsMatch(string line)
        {
            return line.StartsWith("* ") || line.StartsWith("- ");
        }

        public Span GetSpan(string line)
        {
            return new Span { Text = "\u2022 " + line.Substring(2).Trim() };
        }

        public View GetView(string line)
        {
            return new Label { FormattedText = new FormattedString { Spans = { GetSpan(line) } } };
        }
    }
}
