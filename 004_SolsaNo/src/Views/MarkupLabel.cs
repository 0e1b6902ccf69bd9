/*
 * Hides Label.Text behind its own property, so setting Text rebuilds FormattedText instead of
 * plain text. Each line goes to the first markup whose IsMatch accepts it, with the header checked
 * before the bullet. Lines that match neither become plain spans. Newline spans rejoin the lines.
 */
using System.Collections.Generic;
using System.Linq;
using SolsaNo.Helpers.MarkupParsers;
using SolsaNo.Helpers.MarkupParsers.Interface;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Shows Text line by line: a line that a markup matches is drawn by that markup, any other
    /// line as plain text.
    /// </summary>
    public class MarkupLabel : Label
    {
        public static new readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(MarkupLabel), null,
                propertyChanged: (bindable, oldValue, newValue) => ((MarkupLabel)bindable).FormatText());

        readonly List<IMarkup> markups = new List<IMarkup> { new HeaderMarkup(), new BulletMarkup() };

        public new string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        void FormatText()
        {
            // Null Text clears the formatted text, while an empty string still yields one empty
            // span.
            if (Text == null)
            {
                FormattedText = null;
                return;
            }

            var formatted = new FormattedString();
            // CRLF becomes LF first so no carriage return is left in a span. For example "a\r\nb"
            // gives two lines with one newline span between them.
            var lines = Text.Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var markup = markups.FirstOrDefault(m => m.IsMatch(lines[i]));
                formatted.Spans.Add(markup != null ? markup.GetSpan(lines[i]) : new Span { Text = lines[i] });
                if (i < lines.Length - 1)
                    formatted.Spans.Add(new Span { Text = "\n" });
            }
            FormattedText = formatted;
        }
    }
}
