/*
 * Gives every Xamarin.Forms Button on Android a typeface chosen by its FontFamily from a fixed set
 * of font assets. AwesomeButtonRenderer calls AwesomeUtil.CheckAndSetTypeFace once the native
 * control exists. The label renderer calls the same helper, so buttons and labels share one font
 * table. Each typeface is created from the current activity's assets the first time its name is
 * asked for, and is then reused.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Button), typeof(Awesome.Droid.AwesomeButtonRenderer))]

namespace Awesome.Droid
{
	[Android.Runtime.Preserve(AllMembers = true)]
    public class AwesomeButtonRenderer : ButtonRenderer
    {
		public AwesomeButtonRenderer(Context context):base(context)
        {
            
        }
       
		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

			// This runs after the base call, which creates Control. A null FontFamily gets
			// OpenSans, and a name not in the table keeps whatever typeface the control already
			// has.
			AwesomeUtil.CheckAndSetTypeFace(Control, Element.FontFamily);
		}
		
    }

    [Android.Runtime.Preserve(AllMembers = true)]
    public static class AwesomeUtil
    {
        /// <summary>
        /// Keys are compared ignoring case, so "opensans-bold" finds the OpenSans-Bold entry. Each
        /// Lazy loads its asset on the first read of Value, which needs CrossCurrentActivity to
        /// hold an activity at that moment. OpenSans and OpenSans-Regular read the same file
        /// through separate Lazy objects, so each creates its own Typeface.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, System.Lazy<Android.Graphics.Typeface>> fontDict = new System.Collections.Generic.Dictionary<string, System.Lazy<Android.Graphics.Typeface>>(System.StringComparer.OrdinalIgnoreCase)
        {
            {
                "FontAwesome", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "fontawesome.ttf"))
            },
            {
                "OpenSans", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "OpenSans-Regular.ttf"))
            },
            {
                "OpenSans-Regular", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "OpenSans-Regular.ttf"))
            },
            {
                "OpenSans-Light", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "OpenSans-Light.ttf"))
            },
            {
                "OpenSans-Semibold", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "OpenSans-Semibold.ttf"))
            },
            {
                "OpenSans-Bold", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "OpenSans-Bold.ttf"))
            },
            {
                "OpenSans-Italic", new System.Lazy<Android.Graphics.Typeface>(() =>
                    Android.Graphics.Typeface.CreateFromAsset(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.Assets, "OpenSans-Italic.ttf"))
            }
        };


        public static void CheckAndSetTypeFace(TextView view,string fontFamily)
        {
            if (fontFamily == null)
            {
                view.Typeface = fontDict["OpenSans"].Value;
                return;
            }
            // The key is checked before indexing because the dictionary indexer throws
            // KeyNotFoundException for a missing name.
            if (fontDict.ContainsKey(fontFamily))
            {
                view.Typeface = fontDict[fontFamily].Value;
            }
        }
    }
}
