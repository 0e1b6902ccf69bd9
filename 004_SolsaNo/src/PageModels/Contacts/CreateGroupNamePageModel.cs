using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Contacts
{
    /// <summary>
    /// The popup that names a new group; the contacts list then opens the member selection.
    /// </summary>
    public class CreateGroupNamePageModel : BasePageModel
    {
        public string Name { get; set; }

        public ICommand NextCommand => new Command(async () =>
        {
            if (string.IsNullOrWhiteSpace(Name))
                return;

            await PopupNavigation.PopAsync();
            Messenger.Instance.Publish(new SelectGroupMembersMessage(this, new ContactGroup { Name = Name.Trim() }));
        });

        public ICommand CancelCommand => new Command(async () => await PopupNavigation.PopAsync());
    }
}
