/*
 * Returns all contacts as Models.Contact items, qualified because no using directive imports them.
 */
using System.Collections.Generic;

namespace SolsaNo.Services.Interfaces
{
    public interface ILocalContactService
    {
        IEnumerable<Models.Contact> GetAllContacts();
    }
}
