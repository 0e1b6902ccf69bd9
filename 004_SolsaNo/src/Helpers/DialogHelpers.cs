/*
 * Shows one fixed alert saying the content download failed and the app may not fully work, using
 * the static UserDialogs.Instance rather than the container.
 */
using Acr.UserDialogs;
using FreshMvvm;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Helpers
{
    public static class DialogHelpers
    {
        public static void DownloadErrorDialog()
        {
            UserDialogs.Instance.Alert(
                "Ooops! Something went wrong when downloading minenix contents. The app may not fully work!");
        }
    }
}
