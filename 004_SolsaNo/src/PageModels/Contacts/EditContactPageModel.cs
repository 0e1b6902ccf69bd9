using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Contacts
{
    public class EditContactPageModel : BasePageModel
    {
    }
}
