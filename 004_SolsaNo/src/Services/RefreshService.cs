/*
 * Runs incremental syncs. It reads the last sync time and the server clock, then fetches app data
 * from the API, plus user data when a user is given. Reflection routes each property of each
 * answer to a download service resolved from the IoC container. Success from every service is
 * combined, and only a fully successful run advances the sync time, so a partial failure repeats
 * the same window next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.DownloadServices.Interface;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SolsaNo.Services
{
    /// <summary>
    /// Downloads what changed since ContentLastUpdated and hands each part of the answer to the download service
    /// registered for it (App.DownloadServiceIocKeys). ContentLastUpdated moves to the server time taken before the
    /// download, once every part is stored.
    /// </summary>
    public class RefreshService : IRefreshService
    {
        private readonly ITochiApi tochiApi;
        private readonly ILocalSettings settings;
        private readonly IUserService userService;
        private readonly IServerTimeService serverTimeService;
        private readonly IInsightService insightService;

        public RefreshService(ITochiApi tochiApi, ILocalSettings settings, IUserService userService, IServerTimeService serverTimeService, IInsightService insightService)
        {
            this.tochiApi = tochiApi;
            this.settings = settings;
            this.userService = userService;
            this.serverTimeService = serverTimeService;
            this.insightService = insightService;
        }

        /// <summary>
        /// Without a user handed in, the stored one's data is downloaded too.
        /// </summary>
        public async Task RefreshDataAsync(User user, Action downloadStartedDelegate = null, Action downloadEndedDelegate = null, Action<bool> downloadSuccessDelegate = null)
        {
            downloadStartedDelegate?.Invoke();

            var success = await RefreshAsync(user ?? userService.GetCurrentUser());

            downloadEndedDelegate?.Invoke();
            downloadSuccessDelegate?.Invoke(success);
        }

        /// <summary>
        /// Passes no user, so only app data is fetched, even when someone is signed in.
        /// </summary>
        public async Task RefreshAppDataAsync(Action<bool> downloadSuccessDelegate = null)
        {
            var success = await RefreshAsync(null);

            downloadSuccessDelegate?.Invoke(success);
        }

        async Task<bool> RefreshAsync(User user)
        {
            try
            {
                var since = settings.ContentLastUpdated;
                // Taken before the downloads, so changes that land while they run still fall after
                // the next since value.
                var serverTime = await serverTimeService.GetServerTime();
                // Every platform other than iOS is sent as Android.
                var platform = Device.RuntimePlatform == Device.iOS ? Platform.iOS : Platform.Android;

                var success = await StoreAsync(await tochiApi.GetAppData((int)platform, since), since);
                if (user != null)
                {
                    // &= always evaluates its right side, so user data is fetched and stored even
                    // after the app data failed.
                    success &= await StoreAsync(await tochiApi.GetUserData(since), since);
                }

                if (success)
                {
                    settings.ContentLastUpdated = serverTime;
                }

                return success;
            }
            catch (Exception ex)
            {
                insightService.ReportError(ex);
                return false;
            }
        }

        /// <summary>
        /// Each property of the download goes to the first service that matches its type and name.
        /// </summary>
        async Task<bool> StoreAsync(object download, DateTimeOffset since)
        {
            var services = DownloadServices();
            var success = true;

            // Reflects over the public instance properties of the answer's runtime type.
            // Properties that no service matches are skipped without affecting success.
            foreach (var property in download.GetType().GetProperties())
            {
                var service = services.FirstOrDefault(x => x.IsMatch(property.PropertyType, property.Name));
                if (service != null)
                {
                    success &= await service.DownloadAsync(property.GetValue(download), since);
                }
            }

            return success;
        }

        static List<IDownloadDataService> DownloadServices()
        {
            // Each field of App.DownloadServiceIocKeys must hold a string key. Services are
            // resolved on every StoreAsync call, and their order in this list decides which one
            // wins a match.
            return typeof(App.DownloadServiceIocKeys).GetFields()
                .Select(x => FreshIOC.Container.Resolve<IDownloadDataService>((string)x.GetValue(null)))
                .ToList();
        }
    }
}
