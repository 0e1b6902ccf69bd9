/*
 * Declares an attached string property named Register. When its value changes on a recognised
 * Xamarin.Forms platform, its callback fetches Listener.Instance once and holds it in a static
 * field, and any failure is logged and rethrown.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.Concurrent;
namespace __livexaml
{
	internal static class Runtime
    {
        private static Listener _listenerInstance;
     
        private static void RegisterPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            try
            {
                // Only the nine listed platform names qualify, and the null check limits the fetch
                // to the first change.
                if ((Device.RuntimePlatform == "Android" || Device.RuntimePlatform == "UWP" || Device.RuntimePlatform == "WinPhone" || Device.RuntimePlatform == "WinRT" || Device.RuntimePlatform == "iOS" || Device.RuntimePlatform == "macOS" || Device.RuntimePlatform == "GTK" || Device.RuntimePlatform == "Tizen" || Device.RuntimePlatform == "WPF")
                    && _listenerInstance == null)
                {
                    _listenerInstance = Listener.Instance;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLine(ex.ToString(), 0);
                // Rethrown after logging so the error still reaches whoever set the property.
                throw;
            }
        }

        public static readonly Xamarin.Forms.BindableProperty RegisterProperty = Xamarin.Forms.BindableProperty.CreateAttached("Register", typeof(string),
                typeof(Runtime), "", BindingMode.OneWay, null, RegisterPropertyChanged, null, null, null);
    }
}
