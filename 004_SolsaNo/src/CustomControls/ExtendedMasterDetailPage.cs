using Xamarin.Forms;

namespace SolsaNo.CustomControls
{
    /// <summary>
    /// A MasterDetailPage the Android head renders with its own renderer (ExtendedMasterDetailPageRenderer).
    /// </summary>
    public class ExtendedMasterDetailPage : MasterDetailPage
    {
    }
}
