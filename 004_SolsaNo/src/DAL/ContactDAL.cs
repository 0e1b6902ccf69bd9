/*
 * Keeps contacts in the shared JSON file store and adds only a bulk upsert.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class ContactDAL : BaseFileDAL<Contact>, IContactDAL
    {
        /// <summary>
        /// Replaces stored contacts that share an Id and appends the rest. It returns false for a
        /// null or empty list.
        /// </summary>
        public Task<bool> SetContacts(List<Contact> contacts)
        {
            // Use simple upsert logic
            return AddOrUpdateAllAsync(contacts);
        }
    }
}
