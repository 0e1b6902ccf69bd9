using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using Android.Views;
using WelraLia.Core.Chat.Android;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace SolsaNo.Droid
{
    [Activity(Label = "droplii", Exported = true,
              Icon = "@mipmap/ic_launcher", MainLauncher = true, Theme = "@style/splashscreen",
              LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
              ScreenOrientation = ScreenOrientation.UserPortrait)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
              Categories = new[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable },
              DataScheme = "droplii",
              DataHost = "open")]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static Toolbar Toolbar => Instance.FindViewById<Toolbar>(Resource.Id.toolbar);
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            // OnCreate can run again on the same thread when the activity is recreated; the check
            // keeps the name from being assigned a second time.
            if (Thread.CurrentThread.Name != "UI Thread")
            {
                Thread.CurrentThread.Name = "UI Thread";
            }
            // Set before anything else so that Toolbar and other static users find this activity.
            Instance = this;
            Window.RequestFeature(WindowFeatures.ActionBar);

            // The splash theme from the attribute is swapped for the main theme, and the toolbar
            // and tab layouts are registered, before base.OnCreate sets the activity up.
            SetTheme(Resource.Style.MainTheme);
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.toolbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.tabs;
            base.OnCreate(bundle);

            this.Window.DecorView.SystemUiVisibility = StatusBarVisibility.Visible;
            CyroNoImplementation.Init(this);


            Xamarin.Forms.Forms.Init(this, bundle);
            CarouselView.FormsPlugin.Android.CarouselViewRenderer.Init();
            // Required for FFImageLoading Initialization
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(true);

            string uri = null;

            // A notification launch carries PushType and Content; "3" becomes (PushType)3, while a
            // non-numeric PushType leaves x at 0 because TryParse fails.
            if (Intent.HasExtra("PushType") && Intent.HasExtra("Content"))
            {
                int.TryParse(Intent.Extras.GetString("PushType"), out int x);

                uri = LaunchArgumentsFactory.Create(
                    (PushType)x,
                    contentUri: null,
                    payload: Intent.Extras.GetString("Content"));
            }

            string chatChannelId = null;

            // Read independently of the push extras, so App can receive both a push URI and a chat
            // channel.
            if (Intent.HasExtra("ChannelId"))
            {
                chatChannelId = Intent.Extras.GetString("ChannelId");
            }

            // App is built first so the Branch session object can hold it.
            App app = new App(uri, chatChannelId);
            BranchXamarinSDK.BranchAndroid.Init(this, Constants.BranchApiKey, new BranchSession(app));

            // Override to use device ratio
            app.ScreenHeightPixels = Resources.DisplayMetrics.HeightPixels;
            app.ScreenWidthPixels = Resources.DisplayMetrics.WidthPixels;
            app.ScreenDensity = Resources.DisplayMetrics.ScaledDensity;
            Rg.Plugins.Popup.Popup.Init(this, bundle);
            // Screen metrics are stored on app before LoadApplication hands it to Forms.
            LoadApplication(app);

            // Resize mode makes the window resize for the soft keyboard so focused inputs stay
            // visible.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        // Android does not await this override, so the handling continues after it returns.
        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            await HandlePushIntent(intent);
        }

        private async Task HandlePushIntent(Intent intent)
        {
            // ChannelId takes precedence: an intent with both ChannelId and push extras is handled
            // only as a chat deep link. Unlike in OnCreate, push data here is published through
            // the messenger, since App already exists.
            if (intent.HasExtra("ChannelId"))
            {
                string channelId = intent.Extras.GetString("ChannelId");

                // The cast assumes the loaded application is this App.
                await ((App)Xamarin.Forms.Application.Current).ChatDeepLink(channelId);
            }
            else if (intent.HasExtra("PushType") && intent.HasExtra("Content"))
            {
                // Same parsing as in OnCreate: a non-numeric PushType becomes 0.
                int.TryParse(intent.Extras.GetString("PushType"), out int x);

                SolsaNo.Services.Messenger.Instance.Publish(
                    new PushContentReceivedMessage(this, (PushType)x, intent.Extras.GetString("Content"))
                );
            }
        }

        // Plugin.Media asks for its permissions through Plugin.Permissions, which waits for the answer here.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // The plugin gets the results first so its pending request completes; the base call
            // then keeps the default handling.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's Home button acts like the back button and is reported as handled.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
