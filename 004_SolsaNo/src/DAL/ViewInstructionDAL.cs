/*
 * Finds a stored ViewInstruction by exact view name. It loads every record through GetAllAsync and
 * returns the first match, or the default when none match.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelraLia.Core;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class ViewInstructionDAL : BaseFileDAL<ViewInstruction>, IViewInstructionDAL
    {
        public async Task<ViewInstruction> GetByViewName(string viewName)
        {
            return (await GetAllAsync()).FirstOrDefault(x => x.ViewName == viewName);
        }
    }
}
