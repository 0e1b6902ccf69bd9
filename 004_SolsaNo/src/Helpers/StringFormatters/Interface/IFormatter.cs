/*
 * Formatter contract that takes a Span and returns a formatted Span.
 */
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.Interface
{
    public interface IFormatter
    {
        Span Format(Span span);
    }
}
