/*
 * Text formatting kinds: None is the zero default, followed by HeaderAndContent, Bold and
 * Highlight.
 */
namespace SolsaNo.Helpers.StringFormatters
{
    public enum FormatType
    {
        None,
        HeaderAndContent,
        Bold,
        Highlight,
    }
}
