using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Inside SolsaNo.Views, unqualified ScrollView refers to this subclass.
    /// </summary>
    public class ScrollView : Xamarin.Forms.ScrollView
    {
        public ScrollView()
        {
        }
    }
}
