/*
 * Abstract ViewCell base that contact cells like ContactNoteCell can share as one type.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Contacts
{
    public abstract class ContactPropertyCell : ViewCell
    {
        protected ContactPropertyCell() { }
    }
}
