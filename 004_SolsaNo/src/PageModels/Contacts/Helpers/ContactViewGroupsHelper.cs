/*
 * Backs the groups mode of a contact list page by keeping an in-memory list of contact groups. It
 * fills the list from a cache object or the local store, and serves it filtered, sorted and
 * grouped by first letter. Messenger subscriptions add, replace or remove entries by id. After a
 * refresh or a message-driven change, the propertyChanged callback lets the page re-read the
 * grouped contacts. Navigation to a group's detail or member-selection page passes a nav object
 * built from the page model's contacts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using SolsaNo.Common;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Contacts.Helpers.Interface;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SolsaNo.PageModels.Contacts.Helpers
{
    internal class ContactViewGroupsHelper : IContactViewHelper
    {
        /// <summary>
        /// Working list of groups: Init replaces it wholesale, while message handlers change it in
        /// place.
        /// </summary>
        private List<ContactGroup> _contacts;

        private readonly IContactGroupService service;
        private readonly ILocalSettings localSettings;
        /// <summary>
        /// Supplied by the owner and always invoked with ?., so null is accepted.
        /// </summary>
        private readonly Action propertyChanged;

        internal ContactViewGroupsHelper(IContactGroupService service, ILocalSettings localSettings, Action propertyChanged)
        {
            this.service = service;
            this.localSettings = localSettings;
            this.propertyChanged = propertyChanged;

            _contacts = new List<ContactGroup>();
        }

        public IEnumerable<IGrouping<string, object>> GetGroupedContacts(string filter)
        {
            try
            {
                IEnumerable<ContactGroup> selectedContacts = Enumerable.Empty<ContactGroup>();
                if (!string.IsNullOrEmpty(filter))
                {
                    // Case-insensitive substring match, e.g. filter "fam" keeps both "Family" and
                    // "My Family".
                    selectedContacts = _contacts.Where(x =>
                        x.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                else
                {
                    selectedContacts = _contacts;
                }

                // The query is deferred, so filtering, sorting and grouping run when the caller
                // enumerates it, against the list as it is at that moment.
                var result = selectedContacts.OrderBy(x => x.Name, new CaseInsensetiveComparer()).GroupBy(x =>
                {
                    var name = x.Name;
                    // Groups with a null name share a null key.
                    if (name == null) return null;
                    var firstChar = name.FirstOrDefault();
                    // The key is the upper-cased first character, e.g. "alpha" goes under "A"; an
                    // empty name yields the default char as its key.
                    return firstChar.ToString().ToUpper();
                });

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Exposes the live list, so callers see in-place changes without re-reading.
        /// </summary>
        public IEnumerable<object> Contacts=>_contacts;

        public async Task AddContact(ContactListPageModel pm)
        {
           await PopupNavigation.PushAsync(FreshPageModelResolver.ResolvePageModel<CreateGroupNamePageModel>() as Rg.Plugins.Popup.Pages.PopupPage);
        }

        public async Task Init(ContactListPageModel pm, object cache = null)
        {
            IEnumerable<ContactGroup> contactGroups = null;
            // The cache is used only when it is an IEnumerable<ContactGroup>; null or any other
            // type falls back to the local store.
            if (cache is IEnumerable<ContactGroup> list)
            {
                contactGroups = list;
            }
            else
            {
                contactGroups = await service.GetContactGroupsLocal();
            }

            // ToList copies the groups, so later edits here leave the caller's cache untouched.
            _contacts = contactGroups.ToList();
        }

        public bool IsMatch(ContactView viewType)
        {
            return viewType == ContactView.Groups;
        }

        public void ToggleViewType(ContactListPageModel pm)
        {
            // Tracking happens only on an actual switch, not when groups mode is already showing.
            if (pm.ContactViewType != ContactView.Groups)
            {
                pm.ContactViewType = ContactView.Groups;
                MixpanelService.Current.Track($"Contact Groups");
            }
        }

        /// <summary>
        /// Downloads using the stored last-updated value, then reloads from the local store through
        /// Init and notifies the page.
        /// </summary>
        public async Task RefreshFromRemote(ContactListPageModel pm)
        {          
            try
            {              
                pm.IsRefreshing = true;               
            
                await this.service.DownloadGroupContacts(localSettings.ContentLastUpdated);
           
                await this.Init(pm);
                this.propertyChanged?.Invoke();

            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown, so the caller's refresh never faults.
                InsightService.Instance.ReportError(ex);
            }
            finally
            {
             
                // The finally block clears the refresh flag even when the download or the reload
                // fails.
                pm.IsRefreshing = false;
            }
        }

        public async Task ItemClicked(ContactListPageModel pm, object item)
        {
            if (item is ContactGroup contact)
            {
                await pm.CoreMethods.PushPageModel<ContactGroupDetailPageModel>(CreateNav(contact, pm));
            }
        }

        public Task ReverseInit(ContactListPageModel pm, object data)
        {
            // Returning to this page needs no extra work in groups mode.
            return Task.FromResult(0);
        }

        public void SubscribeMessage(ContactListPageModel pm)
        {
            Messenger.Instance.Subscribe<ContactGroupsUpdatedMessage>(message =>
            {          
                InsertContactGroups(pm, message.Groups);
                // IsBusy is cleared even for an empty message, where InsertContactGroups changes
                // nothing and skips the callback.
                pm.IsBusy = false;
            });

            Messenger.Instance.Subscribe<ContactGroupCreatedMessage>(message =>
            {
                // Unlike an update, a creation is dropped when a group with the same exact,
                // case-sensitive name already exists.
                AddContactGroup(pm, message.Group);
            });

            Messenger.Instance.Subscribe<ContactGroupUpdatedMessage>(message =>
            {
                InsertContactGroup(pm, message.Group);
            });

            Messenger.Instance.Subscribe<ContactGroupDeleteMessage>(message =>
            {
                DeleteContactGroup(message.Id);
                this.propertyChanged?.Invoke();
            });

            Messenger.Instance.Subscribe<SelectGroupMembersMessage>(message =>
            {
                // A case-insensitive name match decides the target: an unknown name opens member
                // selection for the new group, a known one opens the existing group's detail.
                var existing = _contacts.FirstOrDefault(x =>
                    x.Name.Equals(message.ContactGroup.Name, StringComparison.OrdinalIgnoreCase));
                if (existing == null)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await pm.CoreMethods.PushPageModel<SelectContactGroupMemberPageModel>(CreateNav(message.ContactGroup, pm));
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await pm.CoreMethods.PushPageModel<ContactGroupDetailPageModel>(CreateNav(existing, pm));
                    });
                }
            });
        }

        private ContactGroupMemberNav CreateNav(ContactGroup contactGroup, ContactListPageModel pm)
        {
            var nav = new ContactGroupMemberNav
            {
                ContactGroup = contactGroup,
                Contacts = pm.Contacts
            };
            // show mentor contact in groups
            if (pm.MentorContact != null)
            {
                // Appends the mentor so it is offered alongside the page's contacts.
                nav.Contacts = nav.Contacts.Concat(new[] {pm.MentorContact});
            }

            return nav;
        }

        private void AddContactGroup(ContactListPageModel pm, ContactGroup contact)
        {
            var foundContact = _contacts?.FirstOrDefault(x => x.Name == contact?.Name);
            if (foundContact != null) return;
            InsertContactGroup(pm, contact);
        }

        private void InsertContactGroups(ContactListPageModel pm, IEnumerable<ContactGroup> contacts)
        {
            // Nothing is inserted and no notification fires for a null or empty batch.
            if (contacts != null && contacts.Count() > 0 && _contacts != null)
            {
                foreach (var contact in contacts)
                {
                    TryInsertContactGroup(contact);
                }

                this.propertyChanged?.Invoke();
            }
           
        }

        private void DeleteContactGroup(Guid id)
        {
            var foundContact = _contacts.FirstOrDefault(x => x.Id == id);
            if (foundContact != null)
            {
                _contacts.Remove(foundContact);             
            }
        }

        private void TryInsertContactGroup(ContactGroup contact)
        {
            // Removing by Id before adding makes this an upsert, so a group never appears twice;
            // the replaced entry moves to the end, which is harmless since GetGroupedContacts
            // sorts by name.
            DeleteContactGroup(contact.Id);
            _contacts.Add(contact);
        }
        
        private void InsertContactGroup(ContactListPageModel pm, ContactGroup contact)
        {
            if (_contacts != null)
            {
                TryInsertContactGroup(contact);
                this.propertyChanged?.Invoke();            
            }
        }
    }
}
