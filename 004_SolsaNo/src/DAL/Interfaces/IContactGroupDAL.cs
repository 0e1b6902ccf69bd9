/*
 * IBaseDAL specialised to ContactGroup, adding no members of its own.
 */
using SolsaNo.Models;

namespace SolsaNo.DAL.Interfaces
{
    public interface IContactGroupDAL : IBaseDAL<ContactGroup>
    {
    }
}
