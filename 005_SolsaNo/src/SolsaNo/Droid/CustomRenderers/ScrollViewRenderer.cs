/*
 * Pins the scroll view's first child to the bottom coordinate seen on the second layout pass after
 * each element change. For example, pass one counts 1 and does nothing extra. Pass two stores
 * bottom 800 and lays the child out to 800. A later pass with bottom 600 still lays the child out
 * to 800, because counting stops at 2.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SolsaNo.Views.ScrollView), typeof(SolsaNo.Droid.CustomRenderers.ScrollViewRenderer))]

namespace SolsaNo.Droid.CustomRenderers
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ScrollViewRenderer : Xamarin.Forms.Platform.Android.ScrollViewRenderer
    {
        private int _layoutCount;
        private bool _forceRenderChild;
        private int _actualPageSize;

        public ScrollViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);

            // Restarts the two-pass count whenever a new element is attached.
            _forceRenderChild = true;
            _layoutCount = 0;
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            // NOTE: 
            // It works on the OnLayout method twice.
            // That's why if the page size changes, it can maintain the changed size.
            if (_forceRenderChild)
            {
                _layoutCount++;
                if (_layoutCount == 2)
                {
                    _actualPageSize = bottom;
                    _forceRenderChild = false;
                }
            }

            if (_layoutCount > 1)
            {
                // NOTE: 
                // "ScrollView.GetChildAt(0)" is almost always "ContentViewGroup"
                GetChildAt(0)?.Layout(left, top, right, _actualPageSize);
            }
        }
    }
}
