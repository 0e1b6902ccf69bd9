using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels
{
    public class HomePageModel : BasePageModel
    {
    }
}
