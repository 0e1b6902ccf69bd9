using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    public class ViewInstructionService : IViewInstructionService
    {
        private readonly IViewInstructionDAL dal;

        public ViewInstructionService(IViewInstructionDAL dal)
        {
            this.dal = dal;
        }

        /// <summary>
        /// The synced instructions for the view, or null when none came.
        /// </summary>
        public async Task<string> GetInspectionsForViewAsync(string viewName)
        {
            return (await dal.GetByViewName(viewName))?.Instructions;
        }
    }
}
