/*
 * Edits a contact note passed to Init; Done pops back with that same note object, and the contact
 * editor adds it to its rows only when it is new.
 */
using System.Windows.Input;
using SolsaNo.PageModels.Base;
using Xamarin.Forms;
using static SolsaNo.Models.Contact;

namespace SolsaNo.PageModels.Contacts
{
    public class EditContactNotePageModel : BasePageModel
    {
        public ContactNote Note { get; set; }

        public ICommand DoneCommand => new Command(async () => await CoreMethods.PopPageModel(Note));

        public override void Init(object initData)
        {
            base.Init(initData);

            Note = initData as ContactNote;
        }
    }
}
