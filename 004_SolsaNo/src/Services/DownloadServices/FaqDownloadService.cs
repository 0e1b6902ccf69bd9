/*
 * Downloads FAQs through the base service, telling it an FAQ counts as deleted when its IsDeleted
 * flag is set.
 */
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    public class FaqDownloadService : BaseDownloadDataService<FAQ>
    {
        public FaqDownloadService(IFAQDAL dal) : base(dal)
        {
        }

        protected override bool IsDeleted(FAQ item)
        {
            return item.IsDeleted;
        }
    }
}
