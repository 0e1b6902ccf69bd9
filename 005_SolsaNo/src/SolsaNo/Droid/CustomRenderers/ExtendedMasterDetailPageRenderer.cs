/*
 * When a new element attaches, this master-detail renderer reads the activity window's visible
 * display frame and takes its top edge as the status bar height.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using SolsaNo.CustomControls;
using SolsaNo.Droid.CustomRenderers;
using AndroidX.AppCompat.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using AWindowManager = Android.Views.IWindowManager;

[assembly: ExportRenderer(typeof(ExtendedMasterDetailPage), typeof(ExtendedMasterDetailPageRenderer))]
namespace SolsaNo.Droid.CustomRenderers
{
    [Preserve(AllMembers = true)]
    public class ExtendedMasterDetailPageRenderer : MasterDetailPageRenderer
    {
        public ExtendedMasterDetailPageRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
            base.OnElementChanged(oldElement, newElement);
            if (newElement != null)
            {
                var masterDetailPage = newElement.Parent as ExtendedMasterDetailPage;
                // Context must be an AppCompatActivity, or this cast throws InvalidCastException.
                var rootView = ((AppCompatActivity)Context).Window.DecorView;
                Android.Graphics.Rect rectangle = new Android.Graphics.Rect();

                rootView.GetWindowVisibleDisplayFrame(rectangle);
                // This is the top of the visible frame, in pixels, measured from the top of the
                // window.
                int statusBarHeight = rectangle.Top;
            }
        }
    }
}
