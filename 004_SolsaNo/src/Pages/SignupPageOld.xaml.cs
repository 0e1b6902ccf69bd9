/*
 * Code-behind for a Xamarin.Forms page whose constructor only builds the layout declared in its
 * XAML.
 */
using Acr.UserDialogs;
using Xamarin.Forms;
using FreshMvvm;
using Plugin.Messaging;
using SolsaNo.ViewModels;


using System.Collections.Concurrent;
using SolsaNo.Views;



namespace SolsaNo.Pages
{
    public partial class SignupPageOld : ContentPage
    {
        public SignupPageOld()
        {
            // Controls named in the XAML stay null until this call creates them.
            InitializeComponent();
        }
    }
}
