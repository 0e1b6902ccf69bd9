/*
 * Splits text into spans at pairs of the Markup string. The text between a pair goes through each
 * formatter in Formatters, in list order, and the text outside any pair goes through the default
 * formatter. Both public methods build the regex from Markup on each call, so Markup must be set
 * to a non-empty string first.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SolsaNo.Helpers.StringFormatters.Interface;
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.MarkupParsers
{
    /// <summary>
    /// Text between two Markup runs, e.g. ===bold=== for Markup "===", goes through Formatters.
    /// A longer run of the same character is not this markup, so "==" does not match "===".
    /// </summary>
    public class EqualsMarkupParser : IMarkupParser
    {
        public string Markup { get; set; }

        public List<IFormatter> Formatters { get; set; } = new List<IFormatter>();

        public string GetFirstMarkupMatch(string text)
        {
            return GetRegex().Match(text).Value;
        }

        public List<Span> GetFormattedText(string rawText, IFormatter defaultFormatter)
        {
            var spans = new List<Span>();
            var index = 0;
            // Example with Markup "===": "a ===b=== c" gives the spans "a ", "b" (formatted) and "
            // c". The markers themselves are dropped.
            foreach (Match match in GetRegex().Matches(rawText))
            {
                if (match.Index > index)
                    spans.Add(defaultFormatter.Format(new Span { Text = rawText.Substring(index, match.Index - index) }));

                var span = new Span { Text = match.Groups[1].Value };
                foreach (var formatter in Formatters)
                    span = formatter.Format(span);
                spans.Add(span);

                index = match.Index + match.Length;
            }

            // Text after the last match, or the whole string when nothing matched, still gets the
            // default formatter. An empty string yields no spans.
            if (index < rawText.Length)
                spans.Add(defaultFormatter.Format(new Span { Text = rawText.Substring(index) }));

            return spans;
        }

        Regex GetRegex()
        {
            var markup = Regex.Escape(Markup);
            var edge = Regex.Escape(Markup.Substring(0, 1));
            // The lookarounds reject a marker that touches another copy of its first character, so
            // "====x====" gives no match. (.+?) is lazy and needs at least one character that is
            // not a newline, so "======" matches nothing and a highlight cannot cross a line
            // break.
            return new Regex($"(?<!{edge}){markup}(?!{edge})(.+?)(?<!{edge}){markup}(?!{edge})");
        }
    }
}
