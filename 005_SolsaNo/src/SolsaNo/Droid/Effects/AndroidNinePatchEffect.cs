/*
 * Declares the partial nine-patch platform effect with an empty OnDetached, so detaching changes
 * nothing on the native view.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SolsaNo.Droid.Effects
{
    [Preserve(AllMembers = true)]
    partial class AndroidNinePatchEffect : PlatformEffect
    {
        protected override void OnDetached()
        {
        }
    }
}
