/*
 * Downloads view instructions into their DAL, using the base service's behaviour unchanged.
 */
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    public class ViewInstructionsDownloadService : BaseDownloadDataService<ViewInstruction>
    {
        public ViewInstructionsDownloadService(IViewInstructionDAL dal) : base(dal)
        {
        }
    }
}
