using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Contacts
{
    public class ContactGroupDetailPageModel : BasePageModel
    {
    }
}
