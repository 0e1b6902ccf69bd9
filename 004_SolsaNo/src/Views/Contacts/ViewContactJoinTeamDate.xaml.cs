/*
 * Code-behind for a Xamarin.Forms list cell; the constructor builds its layout from
 * build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewContactJoinTeamDate : ViewCell
    {
        public ViewContactJoinTeamDate()
        {
            InitializeComponent();
        }
    }
}
