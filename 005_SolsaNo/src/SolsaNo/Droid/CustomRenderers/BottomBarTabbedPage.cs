/*
 * Replaces the Android tab chrome for the bottom-tabbed container with a custom bottom bar. It
 * hides the native tab strip, turns off pager swiping, and adds three overlays: a bottom bar, a
 * 20dp gradient shade above it, and a small circle marking the selected tab. A tap on the custom
 * bar either switches the pager page or, if that tab is already showing, pops its navigation stack
 * to root. Native tab selections are mirrored back into the custom bar. OnLayout positions every
 * view by hand and reports the usable area back to the forms element.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using Android.Views;
using Android.Widget;
using SolsaNo.Droid.Helpers;
using SolsaNo.Droid.Views;
using SolsaNo.Messages;
using SolsaNo.Pages;
using SolsaNo.Pages.Base;
using SolsaNo.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Math = System.Math;
using View = Android.Views.View;
using ViewPager = AndroidX.ViewPager.Widget.ViewPager;

[assembly: ExportRenderer(typeof(SolsaNo.BotomTabbedNavigationContainer), typeof(SolsaNo.Droid.CustomRenderers.BottomBarTabbedPage))]

namespace SolsaNo.Droid.CustomRenderers
{
    [Preserve(AllMembers = true)]
    public class BottomBarTabbedPage : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer
    {
        /// <summary>
        /// Both the tab layout and the view pager are found among the base renderer's children in
        /// OnElementChanged. Later code dereferences them without null checks, so that scan must
        /// find both.
        /// </summary>
        private TabLayout _tabLayout;
        private ViewPager _viewPager;
        private FrameLayout _bottomBarFrame;

        private BottomNavigationBar _bottomBar;
        private View shade;
        private Android.Widget.RelativeLayout circle;

        public BottomBarTabbedPage(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            // Walks the views the AppCompat base renderer created, picking out its TabLayout and
            // ViewPager so they can be reused rather than replaced.
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child is TabLayout)
                {
                    _tabLayout = (TabLayout)child;
                    // The native strip is hidden but still subscribed to, so selections made
                    // through it keep the custom bar in sync.
                    child.Visibility = ViewStates.Gone;
                    _tabLayout.TabSelected += OnNativeTabSelected;
                }
                else if (child is ViewPager)
                {
                    _viewPager = (ViewPager)child;


                    _viewPager.Id = Resource.Id.tabbedPagerContent;
                    // The property is looked up by name at runtime. The pager's actual type must
                    // expose a public EnableGesture property, as FormsViewPager does; otherwise
                    // GetProperty returns null and SetValue throws.
                    _viewPager.GetType().GetProperty("EnableGesture").SetValue(_viewPager, false);
                }
            }

            // The frame is laid out over the whole renderer in OnLayout. Its transparent
            // background leaves only the bar, pinned to the bottom by gravity, visible.
            _bottomBarFrame = new FrameLayout(_tabLayout.Context);
            _bottomBarFrame.SetBackgroundColor(Android.Graphics.Color.Transparent);
            AddView(_bottomBarFrame);



            _bottomBar = new BottomNavigationBar(_viewPager.Context);
            // The 56dp height must match sioshoTabBarHeightDp in OnLayout, or the pager and the
            // bar would overlap or leave a gap.
            _bottomBar.LayoutParameters = new FrameLayout.LayoutParams(LayoutParams.MatchParent, (int)Context.ToPixels(56), GravityFlags.Bottom);
            _bottomBarFrame.AddView(_bottomBar);

            shade = new View(Context);
            // The gradient runs from a faint black (alpha 0x0B) at the bottom to fully transparent
            // at the top, softening the edge above the bar.
            shade.SetBackground(new GradientDrawable(GradientDrawable.Orientation.BottomTop,
                new[] { Xamarin.Forms.Color.FromHex("#0B000000").ToAndroid().ToArgb(), Xamarin.Forms.Color.FromHex("#00000000").ToAndroid().ToArgb() }));
            AddView(shade);
            shade.BringToFront();



            // This is the selected-tab marker. It has no layout params of its own and is placed
            // only by LayoutCircle.
            circle = new Android.Widget.RelativeLayout(Context);
            circle.SetBackground(new CircleDrawable(new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(Context, SolsaNo.Droid.Resource.Color.colorPrimary))));
            this.AddView(circle);
            circle.BringToFront();

            // The handler may run off the UI thread, so the badge text is set inside
            // BeginInvokeOnMainThread.
            SolsaNo.Services.Messenger.Instance.Subscribe<UnreadCountUpdatedMessage>((message) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _bottomBar.ChatBadge.Text = message.UnreadCount;
                });
            });

            this._bottomBar.OnTabClickedAction = new Action<int>(OnTabSelected);



            // Brings the custom bar into line with whatever page the element starts on.
            _bottomBar.SelectTab(Element.Children.IndexOf(Element.CurrentPage), true);
        }

        // listen for the select tab from the native tab layout
        private void OnNativeTabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            _bottomBar.SelectTab(_tabLayout.SelectedTabPosition, false);
        }
        /// <summary>
        /// Lays out all children by hand, and any exception is swallowed. At a height of 2000px and
        /// density 3, tabbarHeight is 168px, so the pager spans 0 to 1832 and the 60px shade sits
        /// at 1772 to 1832.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {
                int width = r - l;
                int height = b - t;
                int wMeasureSpec = MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly);
                int hMeasureSpec = MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly);

                int sioshoTabBarHeightDp = 56;

                int tabbarHeight = (int)this.Context.ToPixels(sioshoTabBarHeightDp);
                int childHeightMeasureSpec = MeasureSpec.MakeMeasureSpec(height - tabbarHeight, MeasureSpecMode.Exactly);

                _viewPager?.Measure(wMeasureSpec, childHeightMeasureSpec);
                _viewPager?.Layout(0, 0, r - l, (b - t) - tabbarHeight);

                _bottomBarFrame?.Measure(wMeasureSpec, hMeasureSpec);
                _bottomBarFrame?.Layout(0, 0, r - l, (b - t));

                shade?.Measure(wMeasureSpec, hMeasureSpec);
                shade?.Layout(0, (b - t) - tabbarHeight - (int)Context.ToPixels(20f), (r - l), (b - t) - tabbarHeight);


                LayoutCircle(r - l, (b - t) - tabbarHeight);

                var properties = Element.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (width > 0 && height > 0)
                {
                    // ContainerArea is in dp: the pixel height is converted first and then 56dp is
                    // subtracted. The property is set only if the element type exposes it.
                    Element.GetType().GetProperty("ContainerArea", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)?.SetValue(Element, new Rectangle(0, 0, Context.FromPixels(width), Context.FromPixels(height) - sioshoTabBarHeightDp));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The row width is split into five equal slots, and a 9dp square is centred in the
        /// selected one. At width 1080, density 3 and tab 2: slot 216, size 27, left = 432 + 108 −
        /// 13 = 527, right = 554. Vertically it spans from 12px above the bar top to 15px below it.
        /// </summary>
        private void LayoutCircle(int tabWidth, int tabBarTop)
        {
            int tabBarHeightDp = 9;
            int tabBarHeightPx = (int)this.Context.ToPixels((double)tabBarHeightDp);
            tabWidth = tabWidth / 5;
            int bottom = tabBarTop + (int)Context.ToPixels(5d);
            int top = tabBarTop - (int)(this.Context.ToPixels((double)4.0f));
            int left = tabWidth * this._tabLayout.SelectedTabPosition + tabWidth / 2 - tabBarHeightPx / 2;
            int right = left + tabBarHeightPx;
            circle?.Layout(left, top, right, bottom);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// Positions at or beyond the native tab count are ignored. Re-tapping the current tab
        /// requires the current page to be a NavigationPage, which is popped to root. Because the
        /// method is async void, exceptions do not reach the caller.
        /// </summary>
        public async void OnTabSelected(int position)
        {
            if (_tabLayout.TabCount > position)
            {
                if (_viewPager.CurrentItem == position)
                {
                    await (Element.CurrentPage as NavigationPage).PopToRootAsync();
                }
                else
                    _viewPager.SetCurrentItem(position, false);
            }
        }

    }
}
