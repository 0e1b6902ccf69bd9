/*
 * Downloads oils into the oil DAL through the base service and announces all stored oils with
 * OilsUpdatedMessage.
 */
using System.Threading.Tasks;
using SolsaNo.DAL;
using SolsaNo.Messages;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    public class OilDownloadService : BaseDownloadDataService<Oil>
    {
        public OilDownloadService(IOilDAL dal) : base(dal)
        {
        }

        protected override async Task PublishAsync()
        {
            Messenger.Instance.Publish(new OilsUpdatedMessage(this, await dal.GetAllAsync()));
        }
    }
}
