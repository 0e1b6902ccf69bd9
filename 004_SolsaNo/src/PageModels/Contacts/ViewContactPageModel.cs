using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Contacts
{
    public class ViewContactPageModel : BasePageModel
    {
    }
}
