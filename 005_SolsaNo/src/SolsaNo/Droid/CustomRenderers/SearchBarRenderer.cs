/*
 * Sets a height request of 40 on SolsaNo SearchBar elements, but only on Android 7.0 (API 24,
 * BuildVersionCodes.N). Other versions keep the base renderer's sizing.
 */
using Android.Content;
using Android.OS;
using Android.Widget;
using SolsaNo.Droid.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SolsaNo.Views.SearchBar), typeof(SolsaNo.Droid.CustomRenderers.SearchBarRenderer))]

namespace SolsaNo.Droid.CustomRenderers
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class SearchBarRenderer : Xamarin.Forms.Platform.Android.SearchBarRenderer
    {
        public SearchBarRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            if (Build.VERSION.SdkInt == BuildVersionCodes.N)
            {
                // The height is set on the Forms element rather than the native view, so it feeds
                // Forms layout.
                Element.HeightRequest = 40;
            }
        }
    }
}
