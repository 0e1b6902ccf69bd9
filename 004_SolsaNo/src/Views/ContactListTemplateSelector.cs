using SolsaNo.Models;
using SolsaNo.Views.Cells;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Rows of the contacts tab: a contact in the All view, a group by its name in the Groups view.
    /// </summary>
    internal class ContactListTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate contactDataTemplate = new DataTemplate(typeof(ContactFirstLastViewCell));
        private readonly DataTemplate groupDataTemplate = new DataTemplate(() =>
        {
            var cell = new TextCell();
            cell.SetBinding(TextCell.TextProperty, nameof(ContactGroup.Name));
            return cell;
        });

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is ContactGroup ? groupDataTemplate : contactDataTemplate;
        }
    }
}
