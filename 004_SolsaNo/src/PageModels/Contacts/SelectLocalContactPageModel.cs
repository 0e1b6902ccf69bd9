/*
 * Lists the phone's own contacts as a checklist in first-name order and imports the checked ones.
 * Nothing is checked at start. Import first uploads the picture streams of the checked contacts
 * that have one, writes the returned URIs back onto those contacts by position, then saves all
 * checked contacts and pops with the saved result. Import with nothing checked does nothing and
 * stays on the page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolsaNo.Helpers;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Contacts.Helpers;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Contacts
{
    /// <summary>
    /// The phone's own contacts, to pick and import.
    /// </summary>
    public class SelectLocalContactPageModel : BasePageModel
    {
        readonly ILocalContactService localContactService;
        readonly IContactService contactService;
        readonly IImageService imageService;

        public SelectLocalContactPageModel(ILocalContactService localContactService, IContactService contactService, IImageService imageService)
        {
            this.localContactService = localContactService;
            this.contactService = contactService;
            this.imageService = imageService;
        }

        public List<CellHolder<Contact>> Contacts { get; set; }

        public ICommand ItemClickCommand => new Command<CellHolder<Contact>>(holder => holder.ChangeCheckedCommand.Execute(null));

        public ICommand CancelCommand => new Command(async () => await CoreMethods.PopPageModel());

        /// <summary>
        /// Uploads the pictures of the checked contacts, saves the contacts and hands them to the list.
        /// </summary>
        public ICommand ImportCommand => new Command(async () =>
        {
            var contacts = Contacts.Where(x => x.IsChecked).Select(x => x.Value).ToList();
            if (contacts.Count == 0)
                return;

            var withPictures = contacts.Where(x => x.PictureStream != null).ToList();
            if (withPictures.Count > 0)
            {
                // URIs are matched to contacts by index, so the upload must return one URI per
                // stream in the same order; a shorter result makes uris[i] throw
                // ArgumentOutOfRangeException in the loop.
                var uris = (await imageService.UploadContactProfilePic(withPictures.Select(x => x.PictureStream))).ToList();
                for (var i = 0; i < withPictures.Count; i++)
                    withPictures[i].PictureUri = uris[i];
            }

            // Contacts without a picture are saved too; only the pictured ones had a PictureUri
            // set above.
            var saved = await contactService.SaveLocalContacts(contacts);

            await CoreMethods.PopPageModel(saved);
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            Contacts = localContactService.GetAllContacts().SortByFirstName()
                .Select(x => new CellHolder<Contact>(x) { CheckVisible = true })
                .ToList();
        }
    }
}
