/*
 * Exported renderer for every Xamarin.Forms Label. After the base renderer builds the native view,
 * it applies the AwesomeUtil font lookup, so labels resolve font families exactly as buttons do.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Label), typeof(Awesome.Droid.AwesomeLabelRenderer))]

namespace Awesome.Droid
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class AwesomeLabelRenderer : LabelRenderer
    {
        public AwesomeLabelRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

            AwesomeUtil.CheckAndSetTypeFace(Control, Element.FontFamily);
        }
    }
}
