/*
 * Keeps an in-memory list of the user's contacts, minus the mentor's, and serves it filtered and
 * grouped to the contact list page model for the "All" view. Init fills the list from a passed
 * cache or the local contact service and moves the mentor's contact into MentorContact. Later
 * changes arrive through messenger subscriptions, the add-contact action sheet and remote refresh,
 * and most edits are followed by the propertyChanged callback so the page can rebind. Init must
 * run first, because grouping and inserting work on _contacts and several paths do nothing while
 * it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Contacts.Helpers.Interface;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SolsaNo.PageModels.Contacts.Helpers
{
    internal class ContactViewAllHelper : IContactViewHelper
    {
        /// <summary>
        /// Null until Init gets a non-null sequence; Init and InsertContact keep the mentor's
        /// contact out of it.
        /// </summary>
        private List<Contact> _contacts;
        private readonly IContactService service;
        private readonly ILocalSettings localSettings;
        /// <summary>
        /// Owner-supplied callback run after inserts, removals and reloads so the bound page
        /// refreshes; it may be null.
        /// </summary>
        private readonly Action propertyChanged;

        internal ContactViewAllHelper(IContactService service, ILocalSettings localSettings, Action propertyChanged)
        {
            this.service = service;
            this.localSettings = localSettings;
            this.propertyChanged = propertyChanged;
        }

        /// <summary>
        /// The filter matches as a case-insensitive substring of FullName, so "ann" matches
        /// "Joanna"; a null or empty filter keeps every contact. Any exception, such as Where
        /// throwing because _contacts is still null while a filter is given, returns null instead
        /// of a grouping.
        /// </summary>
        public IEnumerable<IGrouping<string, object>> GetGroupedContacts(string filter)
        {
            try
            {
                IEnumerable<Contact> filteredContact = Enumerable.Empty<Contact>();

                if (!string.IsNullOrEmpty(filter))
                {
                    filteredContact = _contacts.Where(x => x.FullName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
                }
                else
                {
                    filteredContact = _contacts;
                }

                return ContactViewHelper.GroupByName(filteredContact);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IEnumerable<object> Contacts => _contacts;

        public Contact MentorContact { get; private set; }

        /// <summary>
        /// Returns a completed task at once; the chosen option's local function runs only when the
        /// user taps it, so callers cannot await its outcome.
        /// </summary>
        public Task AddContact(ContactListPageModel pm)
        {
            UserDialogs.Instance.ActionSheet(new ActionSheetConfig
            {
                Title = "Add Contact",
                Cancel = new ActionSheetOption("Cancel"),
                Options =
                    {
                        new ActionSheetOption("Manually", async () => await AddContactManually()),
                        new ActionSheetOption("With Mentor Code", async () => await AddContactByMentor()),
                        new ActionSheetOption("From phone", async () => await AddContactFromPhone()),
                    }
            });

            async Task AddContactManually()
            {
                // Only a subscribed user reaches the edit page; others get an alert, and both
                // outcomes are tracked with the current page's type name.
                if (pm.User?.IsSubscribed == true)
                {
                    MixpanelService.Current.Track("Adding Contact Manually", new { pageName = pm.CurrentPage.GetType().Name });
                    await pm.CoreMethods.PushPageModel<EditContactPageModel>(true);
                }
                else
                {
                    MixpanelService.Current.Track("Non Mentor Tried Contact Manual Add", new { pageName = pm.CurrentPage.GetType().Name });
                    await UserDialogs.Instance.AlertAsync("Manually adding contacts requires a mentor subscription.", "Mentor Subscription Required");
                }
            }

            async Task AddContactFromPhone()
            {
                // When User is null neither branch runs, so the tap has no effect.
                if (pm.User?.IsMentor == true)
                {
                    await pm.CoreMethods.PushPageModel<SelectLocalContactPageModel>(true);
                }
                else if (pm.User?.IsMentor == false)
                {
                    await UserDialogs.Instance.AlertAsync("Manually adding contacts requires a mentor subscription.", "Mentor Subscription Required");
                }
            }

            async Task AddContactByMentor()
            {
                MixpanelService.Current.Track("Adding Contact From Mentor Code");
                PromptResult promptResult = await UserDialogs.Instance.PromptAsync("Please enter the mentor code of the person you would like to connect to.", "Connect With Mentor Code", placeholder: "");

                // Cancelling the prompt ends the flow with no service call and no busy indicator.
                if (promptResult.Ok)
                {
                    pm.IsBusy = true;

                    try
                    {
                        Contact mentorContact = await service.ConnectWithMentorCode(promptResult.Text);

                        pm.IsBusy = false;

                        // A contact already listed with the same UserId is just opened. A new one
                        // is inserted and opened, and the code is tracked with spaces removed and
                        // lower-cased, so "AB 12" is sent as "ab12".
                        if (_contacts?.FirstOrDefault(x => x.UserId == mentorContact?.UserId) != null)
                        {
                            await pm.CoreMethods.PushPageModel<ViewContactPageModel>(mentorContact);
                        }
                        else if (mentorContact != null)
                        {
                            InsertContact(pm, mentorContact);
                            await pm.CoreMethods.PushPageModel<ViewContactPageModel>(mentorContact);

                            MixpanelService.Current.Track("Added Contact From Mentor Code", new { mentorCode = promptResult.Text.Replace(" ", "").ToLower() });
                        }
                        else
                        {
                            await UserDialogs.Instance.AlertAsync("A user with that mentor code could not be found. Please check the spelling and try again.", "Mentor Not Found");
                        }

                        mentorContact = null;
                    }
                    catch (Exception)
                    {
                        // Any failure of the lookup shows the same not-found alert, after the busy
                        // flag is cleared.
                        pm.IsBusy = false;
                        await UserDialogs.Instance.AlertAsync("A user with that mentor code could not be found. Please check the spelling and try again.", "Mentor Not Found");
                    }
                }
            }

            return Task.FromResult(0);
        }

        public Task ReverseInit(ContactListPageModel pm, object data)
        {
            // Contacts handed back by a returning page are appended as given, only when the list
            // exists, without merging by Id and without the property-changed callback.
            if (data is IEnumerable<Contact> cache)
            {
                _contacts?.AddRange(cache);
            }

            return Task.FromResult(0);
        }

        public async Task Init(ContactListPageModel pm, object cache = null)
        {
            IEnumerable<Contact> contacts = null;

            // A cached sequence skips the local store read; a null result leaves the previous list
            // and MentorContact unchanged.
            if (cache is IEnumerable<Contact> savedCache)
            {
                contacts = savedCache;
            }
            else
            {
                contacts = await service.GetContactsLocal();
            }

            if (contacts != null)
            {
                // The list keeps everyone but the mentor; MentorContact takes the first match, or
                // null when there is none.
                _contacts = contacts.Where(x => x.UserId != pm.Mentor?.Id).ToList();
                MentorContact = contacts.FirstOrDefault(x => x.UserId == pm.Mentor?.Id);
            }
        }

        public bool IsMatch(ContactView viewType)
        {
            return viewType == ContactView.All;
        }

        public void ToggleViewType(ContactListPageModel pm)
        {
            if (pm.ContactViewType != ContactView.All)
            {
                pm.ContactViewType = ContactView.All;
            }
        }

        public void SubscribeMessage(ContactListPageModel pm)
        {
            Messenger.Instance.Subscribe<ContactChangedMessage>((message) =>
            {
                InsertContact(pm, message.Contact);
            });

            Messenger.Instance.Subscribe<AddContactMessage>(async (message) =>
            {
                await AddContact(pm, message.Contact);
            });

            Messenger.Instance.Subscribe<DeleteContactMessage>(async (message) =>
            {
                await RemoveContact(pm, message.ContactId);
            });

            Messenger.Instance.Subscribe<ConnectedToMentorMessage>(async (_) =>
            {
                // Rereads the local store so the list and MentorContact are split again against
                // the current mentor.
                await Init(pm);
                propertyChanged?.Invoke();
            });

            Messenger.Instance.Subscribe<ContactsUpdatedMessage>((message) =>
            {
                // The reload from the delivered contacts runs on the main thread, and IsBusy is
                // cleared there only after the page has been notified.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Init(pm, message.Contacts);
                    propertyChanged?.Invoke();
                    pm.IsBusy = false;
                });
            });

            // This message opens the contact of the user it names, the mentor's included.
            Messenger.Instance.Subscribe<ContactViewChangedMessage>(async (message) =>
            {
                // MentorContact is appended so the mentor can be found too; it may be null, hence
                // x?.UserId. A null list or no match passes null to ItemClicked, which then does
                // nothing.
                await ItemClicked(pm, _contacts?.Append(MentorContact).FirstOrDefault(x => x?.UserId == message.UserId));
            });
        }

        public async Task RefreshFromRemote(ContactListPageModel pm)
        {
            try
            {
                // Downloads changes since the last content update, then rebuilds the list from the
                // local store rather than from the download result. Failures are reported, and the
                // refreshing flag is reset in every case.
                pm.IsRefreshing = true;

                await service.DownloadContacts(pm.User.Id, localSettings.ContentLastUpdated);
                await Init(pm);
                propertyChanged?.Invoke();
            }
            catch (Exception ex)
            {
                InsightService.Instance.ReportError(ex);
            }
            finally
            {
                pm.IsRefreshing = false;
            }
        }

        private async Task RemoveContact(ContactListPageModel pm, Guid contactId)
        {
            // Matches by contact Id, so an unknown id changes nothing; the page is notified before
            // the local removal is awaited.
            Contact contactRemoved = _contacts.Find(x => x.Id == contactId);
            if (contactRemoved != null)
            {
                _contacts.Remove(contactRemoved);
                propertyChanged?.Invoke();

                await service.RemoveContactLocal(contactRemoved);
            }
        }

        private async Task AddContact(ContactListPageModel pm, Contact contact)
        {
            // Duplicates are judged by UserId. The contact is still saved locally when
            // InsertContact skips it because it is the mentor's or the list is null.
            if (_contacts?.FirstOrDefault(x => x.UserId == contact?.UserId) != null)
            {
                return;
            }

            InsertContact(pm, contact);

            await service.SaveContactLocal(contact);
        }

        private void InsertContact(ContactListPageModel pm, Contact contact)
        {
            // Replaces by Id, not UserId: an entry with the same Id is removed and the new one is
            // added at the end, so an edited contact takes the place of its old copy.
            if (_contacts != null && contact.UserId != pm.Mentor?.Id)
            {
                Contact oldContact = _contacts.FirstOrDefault(x => x.Id == contact.Id);

                if (oldContact != null)
                {
                    _contacts.Remove(oldContact);
                }

                _contacts.Add(contact);
                propertyChanged?.Invoke();
            }
        }

        public async Task ItemClicked(ContactListPageModel pm, object item)
        {
            // Only Contact items open the detail page; null and any other object are ignored.
            switch (item)
            {
                case Contact contact:
                    await pm.CoreMethods.PushPageModel<ViewContactPageModel>(contact);
                    break;
            }
        }
    }
}
