using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Entry whose placeholder floats above the text; the Android renderer draws it.
    /// </summary>
    public class FloatingEntry : Entry
    {
    }
}
