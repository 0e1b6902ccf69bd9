using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Profile
{
    public class ShowProfilePageModel : BasePageModel
    {
    }
}
