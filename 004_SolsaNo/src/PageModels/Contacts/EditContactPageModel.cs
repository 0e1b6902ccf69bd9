using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using static SolsaNo.Models.Contact;

namespace SolsaNo.PageModels.Contacts
{
    public class EditContactPageModel : BasePageModel
    {
        readonly IContactService contactService;

        public EditContactPageModel(IContactService contactService)
        {
            this.contactService = contactService;
        }

        /// <summary>
        /// A copy of the contact shown, or a new one; the shown contact changes only when this one is saved.
        /// </summary>
        public Contact Contact { get; set; }

        /// <summary>
        /// Copies of the phones, e-mails, addresses and notes as ContactTemplateSelector rows, so a cancelled edit changes nothing.
        /// </summary>
        public ObservableCollection<ContactProperty> Rows { get; set; }

        public ICommand AddPhoneCommand => new Command(() => Rows.Add(new ContactPhoneNumber()));

        public ICommand AddEmailCommand => new Command(() => Rows.Add(new ContactEmailAddress()));

        public ICommand AddAddressCommand => new Command(async () => await CoreMethods.PushPageModel<EditContactAddressPageModel>(new ContactAddress()));

        public ICommand AddNoteCommand => new Command(async () => await CoreMethods.PushPageModel<EditContactNotePageModel>(new ContactNote()));

        public ICommand RowClickCommand => new Command(async row =>
        {
            if (row is ContactAddress address && address.Editable)
                await CoreMethods.PushPageModel<EditContactAddressPageModel>(address);
            else if (row is ContactNote note && note.Editable)
                await CoreMethods.PushPageModel<EditContactNotePageModel>(note);
        });

        public ICommand CancelCommand => new Command(async () => await CoreMethods.PopPageModel());

        /// <summary>
        /// The About Me note comes with each download, so it is not saved with the contact.
        /// </summary>
        public ICommand SaveCommand => new Command(async () =>
        {
            Contact.PhoneNumbers = Rows.OfType<ContactPhoneNumber>().ToList();
            Contact.EmailAddresses = Rows.OfType<ContactEmailAddress>().ToList();
            Contact.Addresses = Rows.OfType<ContactAddress>().ToList();
            Contact.Notes = Rows.OfType<ContactNote>().Where(x => x.Editable).ToList();

            var saved = contactService.OnContactUpdated(await contactService.SaveContact(Contact));

            await CoreMethods.PopPageModel(saved);
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            Contact = (initData as Contact)?.DeepClone() ?? new Contact();
            Rows = new ObservableCollection<ContactProperty>(Contact.PhoneNumbers.Cast<ContactProperty>()
                .Concat(Contact.EmailAddresses)
                .Concat(Contact.Addresses)
                .Concat(Contact.Notes)
                .Select(x => (ContactProperty)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(x), x.GetType())));
        }

        /// <summary>
        /// The address and note pages return their row; a new one is added.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is ContactProperty row && !Rows.Contains(row))
                Rows.Add(row);
        }
    }
}
