/*
 * IBaseDAL specialised to TopLevelUseCategory, adding no members of its own.
 */
using SolsaNo.Models;

namespace SolsaNo.DAL.Interfaces
{
    public interface ITopLevelUseCategoryDAL : IBaseDAL<TopLevelUseCategory>
    {
    }
}
