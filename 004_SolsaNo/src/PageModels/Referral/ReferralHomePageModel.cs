/*
 * Shows a mentor's referral link and credit counts, and runs a three-page tutorial carousel inside
 * a popup. Init fetches the link first and then the credits; a failure in either is reported to
 * the insight service and never shown to the user. TutorialCommand resets the carousel and
 * publishes a popup whose page binds back to this same object, so Back, Next and Close all move
 * one shared position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SolsaNo.Messages;
using SolsaNo.PageModels.Base;
using SolsaNo.Pages.Referral;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using SolsaNo.Views.Referral;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Referral
{
    /// <summary>
    /// A mentor's referral link and credits; also the context of the tutorial popup it opens.
    /// </summary>
    public class ReferralHomePageModel : BasePageModel
    {
        readonly IBranchService branchService;
        readonly IReferralService referralService;
        readonly IInsightService insightService;

        public ReferralHomePageModel(IBranchService branchService, IReferralService referralService, IInsightService insightService)
        {
            this.branchService = branchService;
            this.referralService = referralService;
            this.insightService = insightService;
        }

        public string ReferralLink { get; set; }

        public int CreditsCount { get; set; }

        public int FreeMonths { get; set; }

        public int ShareCreditCount { get; set; }

        public ICommand ShareCommand => new Command(async () => await branchService.ShareBranchLink());

        public ICommand TutorialCommand => new Command(() =>
        {
            // The position resets before the pages are built, so each opening starts at the first
            // page even if the last run ended elsewhere.
            CarouselPosition = 0;
            CarouselPages = new List<View> { new ReferralTurorialView2(), new ReferralTurorialView3(), new ReferralTurorialView4() };
            Messenger.Instance.Publish(new ShowPopupMessage(this, null, new ReferralTutorialPage { BindingContext = this }));
        });

        public int CarouselPosition { get; set; }

        public List<View> CarouselPages { get; set; }

        public bool HasFourthPage => CarouselPages?.Count > 3;

        /// <summary>
        /// With three pages the last index is 2, so positions 0 and 1 read Next and 2 reads Done.
        /// With no page list the lifted comparison is false, so the text reads Done.
        /// </summary>
        public string NextButtonText => CarouselPosition < CarouselPages?.Count - 1 ? "Next" : "Done";

        public ICommand CloseCommand => new Command(() => Messenger.Instance.Publish(new HidePopupMessage(this)));

        public ICommand BackCommand => new Command(() =>
        {
            if (CarouselPosition > 0)
                CarouselPosition--;
            else
                CloseCommand.Execute(null);
        });

        public ICommand NextCommand => new Command(() =>
        {
            // On the last page Next closes the popup instead of moving past the end, just as Back
            // does on the first page.
            if (CarouselPosition < CarouselPages.Count - 1)
                CarouselPosition++;
            else
                CloseCommand.Execute(null);
        });

        public override async void Init(object initData)
        {
            base.Init(initData);

            try
            {
                // If the link fetch throws, the credits are never requested and all three counts
                // keep their default values.
                ReferralLink = await branchService.GetBranchLink();

                var credits = await referralService.GetReferralCredits();
                CreditsCount = credits.CreditsCount;
                FreeMonths = credits.FreeMonths;
                ShareCreditCount = credits.ShareCreditCount;
            }
            catch (Exception ex)
            {
                insightService.ReportError(ex);
            }
        }
    }
}
