/*
 * Wraps a text string, with an optional font size argument.
 */
namespace SolsaNo.Services.Interfaces
{
    public interface IHtmlService
    {
        string WrapText(string text, float fontSize = -1);
    }
}
