/*
 * Extends the Contact store with a bulk SetContacts call that returns success.
 */
using SolsaNo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.DAL.Interfaces
{
    public interface IContactDAL : IBaseDAL<Contact>
    {
        Task<bool> SetContacts(List<Contact> contacts);
    }
}
