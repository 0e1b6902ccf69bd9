/*
 * Produces and shares the user's invite link. GetBranchLink returns the link cached in local
 * settings, or, when that setting is null or empty, asks the API for one by the current user's Id
 * and stores it, so later calls skip the network. ShareBranchLink puts that link into a share
 * message for the platform share sheet and reports any failure to the insight service instead of
 * throwing. As the Branch SDK's link interface, ReceivedUrl shares a connect message naming the
 * current user, and UrlRequestError shows an alert.
 */
using System;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;
using System.Threading.Tasks;
using FreshMvvm;
using BranchXamarinSDK;
using Plugin.Share;
using Plugin.Share.Abstractions;
using TochiCoreApi.Dtos;
using Acr.UserDialogs;

namespace SolsaNo.Services
{

    public class BranchService : SolsaNo.Services.Interfaces.IBranchService, IBranchUrlInterface
    {
        ITochiApi tochiApi;
        IUserService userService;
        ILocalSettings settings;
        readonly IInsightService insightService;

        public BranchService(
            ITochiApi tochiApi,
            IUserService userService,
            ILocalSettings settings,
            IInsightService insightService)
        {
            this.userService = userService;
            this.settings = settings;
            this.insightService = insightService;
            this.tochiApi = tochiApi;
        }

        public async Task<string> GetBranchLink()
        {
            var user = FreshIOC.Container.Resolve<IUserService>().GetCurrentUser();

            var link = settings.BranchShareLink;

            // Only an empty cache triggers the request; once stored, the same link is returned
            // until the setting is cleared.
            if (string.IsNullOrEmpty(link))
            {
                link = await tochiApi.GetMentorConnectLink(user.Id);

                settings.BranchShareLink = link;
            }
            return link;
        }

        public async Task ShareBranchLink()
        {
            try
            {
                var user = FreshIOC.Container.Resolve<IUserService>().GetCurrentUser();

                var link = await GetBranchLink();
                var message = new ShareMessage
                {
                    Text = $"Hey! This is an awesome Essential Oil app I wanted to share with you called Droplii. It teaches you how to use the oils and even shows how other Droplii users are using them. You can sign up for the app free with this link: {link}"
                };

                await CrossShare.Current.Share(message);
            }
            catch(Exception e)
            {
                // Errors from the link lookup, including the API call inside GetBranchLink, and
                // from sharing end here and are only reported, so callers see a completed task.
                insightService.ReportError(e);
            }
            
        }

        public async void ReceivedUrl(string uri)
        {
            var user = FreshIOC.Container.Resolve<IUserService>().GetCurrentUser();

            var message = new ShareMessage
            {
                Text = $"Connect to {user.FirstName} on Droplii at {uri}."
            };

            await CrossShare.Current.Share(message);
        }

        public void UrlRequestError(BranchError error)
        {
            UserDialogs.Instance.Alert("Unable to create a sharing link. Please try again later", "Unable To Create Link.");
        }
    }
}
