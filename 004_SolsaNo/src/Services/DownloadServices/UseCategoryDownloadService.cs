/*
 * Downloads use categories into the use category DAL through the base service and announces all
 * stored ones with UseCategoriesUpdatedMessage.
 */
using System.Threading.Tasks;
using SolsaNo.DAL;
using SolsaNo.Messages;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    public class UseCategoryDownloadService : BaseDownloadDataService<UseCategory>
    {
        public UseCategoryDownloadService(IUseCategoryDAL dal) : base(dal)
        {
        }

        protected override async Task PublishAsync()
        {
            Messenger.Instance.Publish(new UseCategoriesUpdatedMessage(this, await dal.GetAllAsync()));
        }
    }
}
