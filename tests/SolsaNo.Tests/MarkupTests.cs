/*
 * Checks that an EqualsMarkupParser formats only the text inside its own marker pair and leaves
 * the other pair as plain text.
 */
using System.Collections.Generic;
using System.Linq;
using SolsaNo.Helpers.StringFormatters.Formatters;
using SolsaNo.Helpers.StringFormatters.Interface;
using SolsaNo.Helpers.StringFormatters.MarkupParsers;
using Xamarin.Forms;
using Xunit;

namespace SolsaNo.Tests
{
    /// <summary>
    /// The profile page marks its texts with "==" and "===" pairs (EditProfilePage.xaml).
    /// </summary>
    public class MarkupTests
    {
        [Theory]
        [InlineData("==", "a ==b== c ===d===", "a |*b| c ===d===")]
        [InlineData("===", "a ==b== c ===d===", "a ==b== c |*d")]
        public void OnlyTheParsersOwnMarkupIsFormatted(string markup, string text, string expected)
        {
            var parser = new EqualsMarkupParser { Markup = markup, Formatters = new List<IFormatter> { new FontColorFormatter { Color = Color.Red } } };

            var spans = parser.GetFormattedText(text, new DefaultFormatter());

            // Spans are joined with "|" and red spans get a "*" prefix; with "==", the text "a
            // ==b== c ===d===" gives "a ", a red "b", and " c ===d===" unchanged.
            Assert.Equal(expected, string.Join("|", spans.Select(s => (s.TextColor == Color.Red ? "*" : "") + s.Text)));
        }
    }
}
