/*
 * Builds a Label's FormattedText from marked-up RawText using a list of IMarkupParser instances.
 * When RawText changes to a non-empty value, OnPropertyChanged calls GetFormattedText. That method
 * repeatedly picks the parser whose first match starts earliest, lets it format the text up to the
 * end of that match, and continues with the rest. Text that no parser matches goes to the default
 * formatter as one span. Parsers must be set before RawText, since spans are rebuilt only on a
 * RawText change.
 */
using SolsaNo.Helpers.StringFormatters.Formatters;
using SolsaNo.Helpers.StringFormatters.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class MarkedupLabel : Label
    {
        public static readonly BindableProperty RawTextProperty =
           BindableProperty.Create(nameof(RawText), typeof(string), typeof(MarkedupLabel));

        private readonly IFormatter defaultFormatter;

        private List<IMarkupParser> parsers = new List<IMarkupParser>();
        public List<IMarkupParser> Parsers
        {
            get { return parsers;}
            set
            {
                if (object.Equals(parsers, value))
                    return;
                parsers = value;
                OnPropertyChanged();
            }

        }

        public string RawText
        {
            get { return (string)GetValue(RawTextProperty); }
            set
            {
                if (string.Equals(RawText, value, StringComparison.Ordinal))
                    return;

                SetValue(RawTextProperty, value);
                OnPropertyChanged();
            }
        }

        public MarkedupLabel () : this(new DefaultFormatter())
        {
        }

        public MarkedupLabel(IFormatter defaultFormatter)
        {
            // A FontSize of 0 leaves span sizes to the formatters; GetFormattedText copies only a
            // positive size onto every span.
            FontSize = 0;
            this.defaultFormatter = defaultFormatter;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Null or empty RawText keeps the previous FormattedText.
            if (propertyName == RawTextProperty.PropertyName && !string.IsNullOrEmpty(RawText))
            {
                FormattedText = GetFormattedText();
            }
        }


        private FormattedString GetFormattedText()
        {
            FormattedString fs = new FormattedString();

            var rawText = RawText.Trim();
            while (rawText.Length > 0)
            {
                // Parsers whose match has zero length are dropped. Among the rest the lowest index
                // wins, and since OrderBy is stable, ties go to the parser listed first.
                var parserWithMatches = Parsers.Select(x =>
                {
                    var match = x.GetFirstMarkupMatch(rawText);
                    // The index is where the match text first occurs in rawText, found with
                    // IndexOf.
                    return new { parser = x, matchValueLen = match.Length, index = rawText.IndexOf(match) };
                })
                .Where(x => x.matchValueLen > 0)
                .OrderBy(x => x.index)
                .FirstOrDefault();

                if (parserWithMatches != null && parserWithMatches.matchValueLen > 0)
                {
                    // Unmatched text before the match is included in the parser's input. For
                    // example, with rawText "ab*c*d" and match "*c*" at index 2, the parser gets
                    // "ab*c*" and "d" is left for the next pass.
                    var text = rawText.Substring(0, parserWithMatches.index + parserWithMatches.matchValueLen);
                    parserWithMatches.parser.GetFormattedText(text, defaultFormatter).ForEach(x => fs.Spans.Add(x));
                    rawText = GetRemaining(rawText, text);
                }
                else
                {
                    // No parser matched, so the rest of the text becomes one default-formatted
                    // span and the loop ends.
                    fs.Spans.Add(defaultFormatter.Format(new Span() { Text = rawText }));
                    rawText = string.Empty;
                }
            }
            if (FontSize > 0)
            {
                foreach (var span in fs.Spans)
                {
                    span.FontSize = FontSize;
                }
            }

            return fs;
        }

        private string GetRemaining(string rawText, string text)
        {
            // Returns empty when the whole text was consumed, which ends the loop.
            if (text.Length == rawText.Length)
                return string.Empty;

            return rawText.Substring(text.Length);
        }
    }
}
