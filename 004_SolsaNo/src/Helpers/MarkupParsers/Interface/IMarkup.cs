/*
 * Markup handler contract: IsMatch tests a line, and GetView and GetSpan render it as
 * Xamarin.Forms elements.
 */
using Xamarin.Forms;

namespace SolsaNo.Helpers.MarkupParsers.Interface
{
    public interface IMarkup
    {
        bool IsMatch(string line);
        View GetView(string line);

        Span GetSpan(string line);
    }
}
