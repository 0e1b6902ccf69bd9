/*
 * Supplies device facts for ISystemInformationService: a property map describing the phone and the
 * app, and whether the user lets the app post notifications.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Droid.Services
{
    [Preserve(AllMembers = true)]
    public class SystemInformationService : ISystemInformationService
    {
        /// <summary>
        /// The phone and app details sent with every analytics event.
        /// </summary>
        public object GetDeviceInfo()
        {
            var context = Android.App.Application.Context;
            // The app version is the installed package's VersionName, looked up by the app's own
            // package name.
            return new Dictionary<string, object>
            {
                { "$os", "Android" },
                { "$os_version", Build.VERSION.Release },
                { "$manufacturer", Build.Manufacturer },
                { "$model", Build.Model },
                { "$app_version", context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName }
            };
        }

        public bool IsPushAllowed()
        {
            // Returns false when the user has switched off all of the app's notifications in
            // system settings.
            return NotificationManagerCompat.From(Android.App.Application.Context).AreNotificationsEnabled();
        }
    }
}
