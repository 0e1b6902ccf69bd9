using SolsaNo.PageModels.Base;

namespace SolsaNo.PageModels.Contacts
{
    public class CreateGroupNamePageModel : BasePageModel
    {
    }
}
