/*
 * Android renderer for the card stack view that keeps an enclosing scroll container from taking
 * over touches while a finger is on the cards. On touch down it walks up the parent chain to the
 * first parent whose runtime type name is ScrollViewContainer and asks it not to intercept, and on
 * touch up it lifts that request.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SolsaNo.Views.CardStack.CardStackView), typeof(CardViewFormsAndroid.CardStackViewRenderer))]

namespace CardViewFormsAndroid
{
    [Preserve(AllMembers = true)]
    public class CardStackViewRenderer : ViewRenderer
    {
        public CardStackViewRenderer(Context context) : base(context)
        {
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                // Only Down and Up change interception; every action, these included, still goes
                // to the base handler.
                case MotionEventActions.Down:
                    DisallowInterceptTouchEvent(Parent, true);
                    break;
                case MotionEventActions.Up:
                    DisallowInterceptTouchEvent(Parent, false);
                    break;
            }
            return base.OnTouchEvent(e);
        }

        private void DisallowInterceptTouchEvent(IViewParent parentView, bool isDisallow)
        {
            if (parentView == null)
            {
                return;
            }
            // The match is by type name only; if no ancestor matches, the recursion stops at a
            // null parent and nothing changes.
            if (parentView.GetType().Name == "ScrollViewContainer")
            {
                parentView.RequestDisallowInterceptTouchEvent(isDisallow);
            }
            else
            {
                DisallowInterceptTouchEvent(parentView.Parent, isDisallow);
            }
        }
    }
}
