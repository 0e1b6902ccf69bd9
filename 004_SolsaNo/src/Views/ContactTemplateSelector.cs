/*
 * Chooses the cell for each contact detail by checking the item's runtime type: email, phone and
 * address entries get their own cells and everything else gets the note cell.
 */
using SolsaNo.Views.Contacts;

namespace SolsaNo.Views
{
    using static Models.Contact;
    using Xamarin.Forms;

    internal class ContactTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate emailDataTemplate;
        private readonly DataTemplate phoneDataTemplate;
        private readonly DataTemplate addressDataTemplate;
        private readonly DataTemplate noteDataTemplate;

        /// <summary>
        /// Builds each template once, so every call to OnSelectTemplate returns the same shared
        /// instance instead of creating one per item.
        /// </summary>
        public ContactTemplateSelector()
        {
            emailDataTemplate = new DataTemplate(typeof(ContactEmailCell));
            phoneDataTemplate = new DataTemplate(typeof(ContactPhoneCell));
            addressDataTemplate = new DataTemplate(typeof(ContactAddressCell));
            noteDataTemplate = new DataTemplate(typeof(ContactNoteCell));

        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ContactEmailAddress)
            {
                return emailDataTemplate;
            }
            else if (item is ContactPhoneNumber)
            {
                return phoneDataTemplate;
            }
            else if (item is ContactAddress)
            {
                return addressDataTemplate;
            }
            else
            {
                // Any other item, including null, falls through to the note template, so this
                // selector never returns null.
                return noteDataTemplate;
            }
        }
    }
}
