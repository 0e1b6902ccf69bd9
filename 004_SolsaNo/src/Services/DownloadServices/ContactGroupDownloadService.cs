/*
 * Downloads contact groups into the contact group DAL through the base service, and publishes
 * every stored group in ContactGroupsUpdatedMessage.
 */
using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Messages;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    public class ContactGroupDownloadService : BaseDownloadDataService<ContactGroup>
    {
        public ContactGroupDownloadService(IContactGroupDAL dal) : base(dal)
        {
        }

        protected override async Task PublishAsync()
        {
            Messenger.Instance.Publish(new ContactGroupsUpdatedMessage(this, await dal.GetAllAsync()));
        }
    }
}
