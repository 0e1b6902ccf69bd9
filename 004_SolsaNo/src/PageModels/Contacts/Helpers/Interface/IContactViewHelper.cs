/*
 * Each helper reports through IsMatch which ContactView it serves, and its other members act on
 * the ContactListPageModel passed in, from setup and remote refresh to clicks and grouping.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolsaNo.PageModels.Contacts.Helpers.Interface
{
    /// <summary>
    /// Has no access modifier, so the interface is internal to its assembly.
    /// </summary>
    interface IContactViewHelper
    {
        bool IsMatch(ContactView viewType);
        Task AddContact(ContactListPageModel pm);
        void ToggleViewType(ContactListPageModel pm);
        Task Init(ContactListPageModel pm, object cache = null);
        Task RefreshFromRemote(ContactListPageModel pm);
        Task ItemClicked(ContactListPageModel pm, object item);
        Task ReverseInit(ContactListPageModel pm, object data);
        void SubscribeMessage(ContactListPageModel pm);
        IEnumerable<object> Contacts { get; }
        IEnumerable<IGrouping<string, object>> GetGroupedContacts(string filter);
    }
}
