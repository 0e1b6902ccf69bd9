using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Oils
{
    public class OilHomePageModel : BasePageModel
    {
    }
}
