/*
 * A cell view derived from ContactPropertyCell, with its layout compiled from XAML at build time
 * and loaded when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SolsaNo.Views.Contacts;
using Plugin.ExternalMaps;
using Plugin.ExternalMaps.Abstractions;
using WelraLia.Core.Helpers;
using SolsaNo.ViewModels;

using Rg.Plugins.Popup.Services;


namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactAddressCell : ContactPropertyCell
    {
        public ContactAddressCell()
        {
            // Builds the XAML-declared controls; fields bound to them stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
