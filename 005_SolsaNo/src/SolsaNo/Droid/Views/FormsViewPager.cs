/*
 * A ViewPager whose swiping can be switched off. When EnableGesture is false it neither intercepts
 * nor consumes touches, so those touches go to its children instead.
 */
using System;
using Android.Content;
using Android.Runtime;
using AndroidX.ViewPager.Widget;
using Android.Views;

namespace SolsaNo.Droid.Views
{
    [Preserve(AllMembers = true)]
    class FormsViewPager : ViewPager
    {
        public FormsViewPager(Context context) : base(context)
        {
        }

        /// <summary>
        /// This constructor is used when the runtime wraps an existing Java instance.
        /// </summary>
        protected FormsViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The default is true. BottomBarTabbedPage sets it to false by reflection.
        /// </summary>
        public bool EnableGesture { get; set; } = true;

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (!EnableGesture)
                return false;
            return base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!EnableGesture)
                return false;
            return base.OnTouchEvent(e);
        }

    }
}
