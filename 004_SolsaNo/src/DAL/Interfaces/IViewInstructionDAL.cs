/*
 * Extends the ViewInstruction store with a lookup of one instruction by its view name.
 */
using SolsaNo.Models;
using System.Threading.Tasks;

namespace SolsaNo.DAL.Interfaces
{
    public interface IViewInstructionDAL : IBaseDAL<ViewInstruction>
    {
        Task<ViewInstruction> GetByViewName(string viewName);
    }
}
