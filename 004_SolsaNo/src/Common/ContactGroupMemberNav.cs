using System.Collections.Generic;
using SolsaNo.Models;

namespace SolsaNo.Common
{
    /// <summary>
    /// What the group pages start from: the group and the contacts its members are picked from.
    /// </summary>
    public class ContactGroupMemberNav
    {
        public ContactGroup ContactGroup { get; set; }

        public IEnumerable<Contact> Contacts { get; set; }
    }
}
