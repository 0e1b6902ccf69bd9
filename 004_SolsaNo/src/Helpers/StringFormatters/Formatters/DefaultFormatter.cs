using SolsaNo.Helpers.StringFormatters.Interface;
using Xamarin.Forms;

namespace SolsaNo.Helpers.StringFormatters.Formatters
{
    /// <summary>
    /// Plain text: the span keeps the label's own look.
    /// </summary>
    public class DefaultFormatter : IFormatter
    {
        public Span Format(Span span)
        {
            return span;
        }
    }
}
