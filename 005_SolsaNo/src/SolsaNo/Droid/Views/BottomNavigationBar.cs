/*
 * A bottom tab bar inflated from view_bottom_navigation with five tab frames, indexed 0–4:
 * flMessages, flDiscover, flPockets, flMyProfile and flChat. Clicking a tab marks only that tab
 * selected and reports its index through OnTabClickedAction. Outside code can call SelectTab
 * without notifying. The fifth tab gets a Badge placed beside its icon. That icon switches to the
 * chat image when ILocalSettings.ChatEnabled is set, checked both at construction and on each
 * TabsSetMessage.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FreshMvvm;
using SolsaNo.Droid.Services;
using SolsaNo.Messages;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using RelativeLayout = Android.Widget.RelativeLayout;
using Size = Xamarin.Forms.Size;
using View = Android.Views.View;

namespace SolsaNo.Droid.Views
{
    [Preserve(AllMembers = true)]
    class BottomNavigationBar : FrameLayout
    {
        View fl0, fl1, fl2, fl3, fl4;
        public Action<int> OnTabClickedAction { get; set; }

        List<View> tabs = new List<View>();
        public Badge ChatBadge { get; set; }
        public BottomNavigationBar(Context context) : base(context)
        {
            Init();
            // The subscription re-runs the chat icon check after construction whenever a
            // TabsSetMessage arrives.
            SolsaNo.Services.Messenger.Instance.Subscribe((TabsSetMessage message) => {
                TrySetTabToChatImage(fl4);
            });
        }

        void Init()
        {
            var view = Inflate(Context, Resource.Layout.view_bottom_navigation, this);

            fl0 = view.FindViewById<FrameLayout>(Resource.Id.flMessages);
            fl1 = view.FindViewById<FrameLayout>(Resource.Id.flDiscover);
            fl2 = view.FindViewById<FrameLayout>(Resource.Id.flPockets);
            fl3 = view.FindViewById<FrameLayout>(Resource.Id.flMyProfile);
            fl4 = view.FindViewById<RelativeLayout>(Resource.Id.flChat);
            
            TrySetTabToChatImage(fl4);

            tabs.AddRange(new[] { fl0, fl1, fl2, fl3, fl4 });

            foreach (var fl in tabs)
            {
                fl.Click += OnTabClicked;
            }
            // Index 2, the flPockets frame, starts selected.
            tabs[2].Selected = true;

            // The badge is added only if flChat is a RelativeLayout, which its RightOf rule
            // requires; otherwise the as-cast yields null and nothing is added.
            ChatBadge = new Badge(Context);
            (fl4 as RelativeLayout)?.AddView(ChatBadge, CreateBadgeLayoutParams(Resource.Id.search));
            
        }

        private void TrySetTabToChatImage(View tab)
        {
            var imageView = tab.FindViewById<ImageView>(Resource.Id.search);
            var settings = FreshMvvm.FreshIOC.Container.Resolve<ILocalSettings>();
            // This only switches to the chat image. When chat is disabled, the icon keeps whatever
            // it has, so it never switches back.
            if (settings.ChatEnabled)
                imageView.SetImageResource(Resource.Drawable.chat);
        }

        RelativeLayout.LayoutParams CreateBadgeLayoutParams(int resourceId)
        {
            // The badge is a 19 dp square. A −5 dp left margin pulls it over the icon's right
            // edge, and a 6 dp top margin drops it down.
            var size = (int)Context.ToPixels(19);

            var badgeLayoutParams = new RelativeLayout.LayoutParams(size, size);
            badgeLayoutParams.SetMargins((int)Context.ToPixels(-5), (int)Context.ToPixels(6), 0, 0);
            badgeLayoutParams.AddRule(LayoutRules.RightOf, resourceId);

            return badgeLayoutParams;
        }

        public void SelectTab(int index, bool notify = false)
        {
            for (int i = 0; i < tabs.Count; i++)
                tabs[i].Selected = i == index;

            if (notify)
                OnTabClickedAction?.Invoke(index);
        }

        private void OnTabClicked(object sender, EventArgs e)
        {
            // IndexOf on the clicked view gives its tab position, 0–4, which SelectTab then
            // applies.
            var index = tabs.IndexOf((View)sender);

            SelectTab(index, notify: true);
        }
    }
}
