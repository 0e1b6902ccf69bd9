/*
 * Edits one contact address and, when done, hands the same Address object back to the previous
 * page.
 */
using System.Windows.Input;
using SolsaNo.PageModels.Base;
using Xamarin.Forms;
using static SolsaNo.Models.Contact;

namespace SolsaNo.PageModels.Contacts
{
    public class EditContactAddressPageModel : BasePageModel
    {
        public ContactAddress Address { get; set; }

        public ICommand DoneCommand => new Command(async () => await CoreMethods.PopPageModel(Address));

        public override void Init(object initData)
        {
            base.Init(initData);

            // initData of any other type leaves Address null.
            Address = initData as ContactAddress;
        }
    }
}
