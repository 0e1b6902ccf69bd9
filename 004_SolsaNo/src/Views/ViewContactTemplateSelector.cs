/*
 * Chooses the cell used to show each contact detail by matching the item's runtime type against
 * five contact kinds and returning the template that the constructor built for that kind. Unlike
 * ContactTemplateSelector, notes and join-team dates are matched explicitly, and an item of any
 * other type gets no fallback template.
 */
using SolsaNo.Views.Contacts;

namespace SolsaNo.Views
{
    using static Models.Contact;
    using Xamarin.Forms;

    internal class ViewContactTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate emailDataTemplate;
        private readonly DataTemplate phoneDataTemplate;
        private readonly DataTemplate addressDataTemplate;
        private readonly DataTemplate noteDataTemplate;
        private readonly DataTemplate joinTeamDateTemplate;

        /// <summary>
        /// All five templates are created once here and reused for every item.
        /// </summary>
        public ViewContactTemplateSelector()
        {
            emailDataTemplate = new DataTemplate(typeof(ViewContactEmailCell));
            phoneDataTemplate = new DataTemplate(typeof(ViewContactPhoneCell));
            addressDataTemplate = new DataTemplate(typeof(ViewContactAddressCell));
            noteDataTemplate = new DataTemplate(typeof(ViewContactNotesCell));
            joinTeamDateTemplate = new DataTemplate(typeof(ViewContactJoinTeamDate));
            
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            DataTemplate dataTemplate = null;

            // Type patterns are tried from top to bottom, so the first type the item matches
            // decides the template; a null item matches no case.
            switch (item)
            {
                case ContactEmailAddress _:
                    dataTemplate = emailDataTemplate;
                    break;

                case ContactPhoneNumber _:
                    dataTemplate = phoneDataTemplate;
                    break;

                case ContactAddress _:
                    dataTemplate = addressDataTemplate;
                    break;

                case ContactNote _:
                    dataTemplate = noteDataTemplate;
                    break;

                case ContactJoinTeamDate _:
                    dataTemplate = joinTeamDateTemplate;
                    break;

            }

            // Stays null when no case matched, for example for a null item or for any type outside
            // the five listed.
            return dataTemplate;
        }
    }
}
