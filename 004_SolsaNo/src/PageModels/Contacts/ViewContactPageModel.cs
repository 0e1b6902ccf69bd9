/*
 * Shows one contact read-only and offers actions on it. Init takes the Contact, and Rows rebuilds
 * the display list from it on every read, so replacing Contact, as ReverseInit does with the saved
 * copy from the edit page, gives fresh rows. Tapping a phone row offers call or text, an e-mail
 * row opens mail, an address row opens a map, and other rows do nothing. Hide asks for
 * confirmation, hides the contact through the service, announces its Id and pops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using static SolsaNo.Models.Contact;

namespace SolsaNo.PageModels.Contacts
{
    public class ViewContactPageModel : BasePageModel
    {
        readonly IContactService contactService;
        readonly ICommunicationService communicationService;

        public ViewContactPageModel(IContactService contactService, ICommunicationService communicationService)
        {
            this.contactService = contactService;
            this.communicationService = communicationService;
        }

        public Contact Contact { get; set; }

        /// <summary>
        /// The contact's details as ViewContactTemplateSelector rows; a user of the app also shows the day they joined.
        /// </summary>
        public IEnumerable<object> Rows => Contact == null ? null : Contact.PhoneNumbers.Cast<object>()
            .Concat(Contact.EmailAddresses)
            .Concat(Contact.Addresses)
            .Concat(Contact.Notes)
            .Concat(Contact.UserId == Guid.Empty ? new object[0] : new[] { new ContactJoinTeamDate { Date = Contact.DateCreated.ToString("d") } })
            .ToList();

        public ICommand RowClickCommand => new Command(row =>
        {
            switch (row)
            {
                case ContactPhoneNumber phone:
                    // The number is the sheet title; Call also passes the contact's full name, and
                    // Text starts with an empty body.
                    UserDialogs.Instance.ActionSheet(new ActionSheetConfig
                    {
                        Title = phone.Number,
                        Cancel = new ActionSheetOption("Cancel"),
                        Options =
                        {
                            new ActionSheetOption("Call", () => communicationService.Call(Contact.FullName, phone.Number)),
                            new ActionSheetOption("Text", () => communicationService.Text("", phone.Number)),
                        }
                    });
                    break;
                case ContactEmailAddress email:
                    communicationService.Email(email.Email, null, "", "", false);
                    break;
                case ContactAddress address:
                    communicationService.ShowMap(Contact.FullName, address.Address, "", "", "", "");
                    break;
            }
        });

        public ICommand EditCommand => new Command(async () => await CoreMethods.PushPageModel<EditContactPageModel>(Contact));

        public ICommand HideCommand => new Command(async () =>
        {
            // Cancel returns before anything is changed or published.
            if (!await UserDialogs.Instance.ConfirmAsync($"Hide {Contact.FullName} from your contacts?", "Hide Contact", "Hide", "Cancel"))
                return;

            await contactService.HideContact(Contact);
            // Published only after HideContact completes, so subscribers can remove the contact by
            // its Id; if HideContact throws, nothing is published and the page stays.
            Messenger.Instance.Publish(new DeleteContactMessage(this, Contact.Id));
            await CoreMethods.PopPageModel();
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            Contact = initData as Contact;
        }

        /// <summary>
        /// The edit page returns the saved contact.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // Any other returned value leaves Contact unchanged.
            if (returnedData is Contact contact)
                Contact = contact;
        }
    }
}
