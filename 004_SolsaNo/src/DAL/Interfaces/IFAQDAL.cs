/*
 * IBaseDAL specialised to FAQ, adding no members of its own.
 */
using SolsaNo.Models;

namespace SolsaNo.DAL.Interfaces
{
    public interface IFAQDAL : IBaseDAL<FAQ>
    {
    }
}
