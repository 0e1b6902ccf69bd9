/*
 * Enum with one value, Close, which is also its zero default.
 */
namespace SolsaNo.Messages
{
    public enum ViewModelAction
    {
        Close,
    }
}
