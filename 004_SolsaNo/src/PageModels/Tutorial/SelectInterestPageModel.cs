/*
 * Lists the top-level use categories as checkable cells, pre-checked from the interests stored in
 * local settings, and saves the checked ones to the server. After a successful save the same ids
 * go into local settings and the current user. Where the screen goes next depends on how it was
 * opened: back to the caller when a User was passed in, otherwise on through onboarding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using SolsaNo.ViewModels.Tutorial;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Tutorial
{
    /// <summary>
    /// The top-level uses to pick as interests. Init data: the User being edited, else this is onboarding and
    /// Save & Continue goes on to the next step.
    /// </summary>
    public class SelectInterestPageModel : BasePageModel
    {
        readonly IUseCategoryService useCategoryService;
        readonly IUserService userService;
        readonly ILocalSettings settings;
        /// <summary>
        /// Set only from the init data; null means onboarding.
        /// </summary>
        User editedUser;

        public SelectInterestPageModel(IUseCategoryService useCategoryService, IUserService userService, ILocalSettings settings)
        {
            this.useCategoryService = useCategoryService;
            this.userService = userService;
            this.settings = settings;
        }

        public List<CellHolder<TopLevelUseCategory>> Categories { get; set; }

        public ICommand SelectCommand => new Command<CellHolder<TopLevelUseCategory>>(category => category.IsChecked = !category.IsChecked);

        public ICommand SaveCommand => new Command(async () =>
        {
            // With three cells and only the first checked, one id is sent; with none checked, an
            // empty list is sent.
            var ids = Categories.Where(x => x.IsChecked).Select(x => x.Value.Id).ToList();
            var user = userService.GetCurrentUser();

            try
            {
                user.UserInterests = await userService.SaveUseCategoriesPreference(user.Id, ids);
            }
            catch (Exception)
            {
                await UserDialogs.Instance.AlertAsync("Unable to save your interests. Please try again later.", "Interests");
                return;
            }

            // Local settings change only after the server accepts the save, so a failed save
            // leaves the stored checks as they were.
            settings.UserInterests = ids;
            userService.UpdateCurrentUser(user);

            if (editedUser != null)
            {
                // The passed-in user gets the interests the server returned, so the calling screen
                // sees them after the pop.
                editedUser.UserInterests = user.UserInterests;
                await CoreMethods.PopPageModel();
            }
            else if (user.IsMentor)
                await CoreMethods.PushPageModel<MentorOnboardingPageModel>();
            else
                await CoreMethods.PushPageModel<ViewTutorialViewModel>();
        });

        public override async void Init(object initData)
        {
            base.Init(initData);

            editedUser = initData as User;

            // On a first start the uses may still be downloading.
            Messenger.Instance.Subscribe<TopLevelUseCategoriesUpdatedMessage>(message => ShowCategories(message.UseCategories));
            ShowCategories(await useCategoryService.GetTopLevelUsesCategoryAsync());
        }

        void ShowCategories(List<TopLevelUseCategory> categories)
        {
            // Each call rebuilds every cell from the stored interests, so checks that were toggled
            // but not saved are lost when an update arrives. With no stored interests, nothing is
            // checked.
            var interests = settings.UserInterests ?? new List<Guid>();
            Categories = categories.Select(x => new CellHolder<TopLevelUseCategory>(x, interests.Contains(x.Id))).ToList();
        }
    }
}
