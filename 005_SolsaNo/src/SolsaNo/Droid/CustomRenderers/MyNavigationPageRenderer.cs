/*
 * Replaces the Android NavigationPage renderer with one that puts a SearchView at the start of the
 * toolbar. The view is shown only while the current page is a SolsaNo ContentPage with ShowSearch
 * set. The view and its native handlers are built once in OnElementChanged, and the handlers
 * forward to the delegate fields, which are read at event time. TryAddSearchBar runs on setup,
 * push, pop and pop-to-root. It points those fields at the current page's callbacks or clears
 * them, and moves the placeholder listener to that page.
 */
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Widget;
using SolsaNo.Droid.Helpers;
using SolsaNo.Pages.Base;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using ContentPage = SolsaNo.Pages.Base.ContentPage;
using SearchView = AndroidX.AppCompat.Widget.SearchView;
using View = Android.Views.View;

[assembly: ExportRenderer(typeof(Xamarin.Forms.NavigationPage), typeof(SolsaNo.Droid.CustomRenderers.MyNavigationPageRenderer))]

namespace SolsaNo.Droid.CustomRenderers
{
    [Android.Runtime.Preserve(AllMembers = true)]
    class MyNavigationPageRenderer : NavigationPageRenderer
    {
        SearchView _searchView;
        /// <summary>
        /// TryAddSearchBar retargets this field. While it is null, query events from the view are
        /// dropped.
        /// </summary>
        Action<object, SearchView.QueryTextChangeEventArgs> OnSearchTextChanged;
        Action<object, View.FocusChangeEventArgs> OnSearchFocused;
        /// <summary>
        /// This is the page whose PropertyChanged carries OnSearchPageChanged, kept so the handler
        /// can be removed when another search page becomes current.
        /// </summary>
        ContentPage _searchPage;
        System.ComponentModel.PropertyChangedEventHandler OnSearchPageChanged;

        protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
        {
            base.OnElementChanged(e);
            // This must run before TryAddSearchBar, which reads _searchView without a null check.
            _searchView = AddSearchViewToolbar();

            var nav = Element as NavigationPage;

            TryAddSearchBar(nav);

            nav.Pushed += (s, ea) => TryAddSearchBar(s as NavigationPage);
            nav.Popped += Nav_Popped;
            nav.PoppedToRoot += Nav_Popped;
        }

        private void Nav_Popped(object sender, NavigationEventArgs e)
        {
            TryAddSearchBar(sender as NavigationPage);

            // TryAddSearchBar runs first, so the empty query raised here reaches the newly current
            // page's text callback, or no one if that page has no search. The false argument means
            // the query is not submitted.
            if ((e.Page as ContentPage)?.ShowSearch ?? false)
            {
                _searchView.SetQuery(string.Empty, false);
            }
        }

        public MyNavigationPageRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Returns true only when the current page is a ContentPage with ShowSearch set; any other
        /// page hides the view and clears the callbacks.
        /// </summary>
        bool TryAddSearchBar(NavigationPage nav)
        {
            var page = nav?.CurrentPage as ContentPage;
            if (page?.ShowSearch ?? false)
            {
                // A null placeholder keeps the hint left by the previous page.
                _searchView.QueryHint = page.SearchPlaceholder ?? _searchView.QueryHint;
                OnSearchTextChanged = (s, args) =>
                {
                    page.OnSearchTextChanged?.Invoke(args.NewText);
                };
                OnSearchFocused = (s, args) =>
                {
                    page.OnSearchFocused?.Invoke();
                };
                _searchView.Visibility = ViewStates.Visible;

                // Only the last search page made current keeps this handler.
                if (_searchPage != null)
                    _searchPage.PropertyChanged -= OnSearchPageChanged;
                _searchPage = page;
                OnSearchPageChanged = (sender, args) =>
                {
                    // The closure captures this page, so only its SearchPlaceholder updates the
                    // hint.
                    if (args.PropertyName == nameof(page.SearchPlaceholder))
                    {
                        _searchView.QueryHint = page.SearchPlaceholder;
                    }
                };
                page.PropertyChanged += OnSearchPageChanged;

                return true;
            }
            else
            {
                OnSearchTextChanged = null;
                OnSearchFocused = null;
                _searchView.Visibility = ViewStates.Gone;
            }
            return false;
        }

        private SearchView AddSearchViewToolbar()
        {
            // This relies on the layout holding a toolbar with id toolbar. Index 0 puts the search
            // view before the toolbar's other children.
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            var searchView = CreateSearchBar();
            toolbar.AddView(searchView, 0);

            // Insets are in pixels: 20 before content when a navigation icon shows, then start 0
            // and end 20 for the content area.
            toolbar.ContentInsetStartWithNavigation = 20;
            toolbar.SetContentInsetsAbsolute(0, 0);
            toolbar.SetContentInsetsRelative(0, 20);

            return searchView;
        }

        private SearchView CreateSearchBar()
        {
            var searchView = new SearchView(Context)
            {
                MaxWidth = int.MaxValue,
                Visibility = ViewStates.Gone
            };
            AddSearchBarEventHandlers(searchView);
            ChangeSearchForegroundColor(searchView);
            // False keeps the text field expanded instead of collapsed to an icon.
            searchView.SetIconifiedByDefault(false);

            return searchView;
        }

        void AddSearchBarEventHandlers(SearchView searchView)
        {
            // These handlers are wired once and read the fields on each event, so retargeting
            // needs no new subscription.
            searchView.QueryTextChange += (s, args) =>
            {
                OnSearchTextChanged?.Invoke(s, args);
            };

            // Handle focus events for both the search EditText and search icon (first click)
            searchView.Click += (s, args) => OnSearchFocused?.Invoke(s, null);
            // Only gaining focus is forwarded; losing focus is ignored.
            searchView.GetChildrenOfType<EditText>().FirstOrDefault().FocusChange += (s, args) =>
            {
                if (args.HasFocus)
                {
                    OnSearchFocused?.Invoke(s, args);
                }
            };
        }

        void ChangeSearchForegroundColor(SearchView searchView)
        {
            var searchEditText = searchView.GetChildrenOfType<EditText>().FirstOrDefault();
            searchEditText.SetTextColor(Android.Graphics.Color.White);
            searchEditText.SetHintTextColor(Android.Graphics.Color.White);

            var linearLayout = searchEditText.Parent as Android.Widget.LinearLayout;
            var images = searchView.GetChildrenOfType<Android.Widget.ImageView>().ToList();
            // API 21 and up tint drawables directly. Older versions mutate each drawable first so
            // the color filter does not change state shared with other views.
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                linearLayout.Background.SetTint(Android.Graphics.Color.White);
                images.ForEach(x => x.Drawable.SetTint(Android.Graphics.Color.White));
            }
            else
            {
                linearLayout.Background.Mutate().SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcAtop);
                images.ForEach(x => x.Drawable.Mutate().SetColorFilter(Android.Graphics.Color.White, Android.Graphics.PorterDuff.Mode.SrcAtop));
            }
        }
    }
}
