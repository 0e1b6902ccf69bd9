/*
 * Describes the running phone as a Device record from Android's build fields and the package's
 * version name. It stamps both the added and last-used times with the current UTC time. The push
 * id is FCMTokenService.Token as it stands at the call, with GCM as the push protocol.
 */
using System;
using Android.OS;
using SolsaNo.Models;
using WelraLia.Core.Chat.Android.Services;

namespace SolsaNo.Droid.Helpers
{
    public static class DeviceHelper
    {
        /// <summary>
        /// This phone as the app's Device record; the push id is the current Firebase token.
        /// </summary>
        public static Device GetDevice()
        {
            var context = Android.App.Application.Context;
            return new Device
            {
                DeviceName = $"{Build.Manufacturer} {Build.Model}",
                Platform = Platform.Android,
                OS = "Android",
                Version = Build.VERSION.Release,
                Manufacturer = Build.Manufacturer,
                Model = Build.Model,
                DeviceAdded = DateTime.UtcNow,
                LastUsed = DateTime.UtcNow,
                DevicePushId = FCMTokenService.Token,
                PushProtocol = PushProtocol.Gcm,
                ApplicationVersion = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName
            };
        }
    }
}
