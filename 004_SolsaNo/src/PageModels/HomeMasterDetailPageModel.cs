/*
 * Backs the side menu: it shows the current user and their mentor, and each entry closes the menu
 * and publishes a message for whoever opens the matching screen. Init loads the user and mentor
 * from their services and subscribes to user and mentor change messages, so the bound values
 * follow later changes. The mentor entry shows a popup bound to this page model, whose Cancel and
 * Chat commands hide that popup again.
 */
using System.Windows.Input;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using SolsaNo.Views;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    /// <summary>
    /// The side menu. Each entry closes the menu and asks for its screen by message.
    /// </summary>
    public class HomeMasterDetailPageModel : BasePageModel
    {
        readonly IUserService userService;
        readonly IMentorService mentorService;

        public HomeMasterDetailPageModel(IUserService userService, IMentorService mentorService)
        {
            this.userService = userService;
            this.mentorService = mentorService;
        }

        public User User { get; set; }

        public Mentor Mentor { get; set; }

        /// <summary>
        /// The code row shows only when User is loaded and has a non-empty mentor code.
        /// </summary>
        public bool ShowMentorCode => !string.IsNullOrEmpty(User?.MentorCode);

        public string MentorProfilePic => Mentor?.PictureUri;

        /// <summary>
        /// False when there is no mentor or the mentor has no picture URI.
        /// </summary>
        public bool MentorPicIsSet => !string.IsNullOrEmpty(MentorProfilePic);

        public ICommand ShowProfileCommand => new Command(() => Show(new ShowProfileMessage(this)));

        public ICommand MentorCommand => new Command(() => Show(new ShowPopupMessage(this, null, new MentorPopupView { BindingContext = this })));

        public ICommand CancelCommand => new Command(() => Messenger.Instance.Publish(new HidePopupMessage(this)));

        public ICommand ChatMeCommand => new Command(async () =>
        {
            Messenger.Instance.Publish(new HidePopupMessage(this));
            await ContactHelper.ChatMe();
        });

        public ICommand ShowFavoriteRecipesCommand => new Command(() => ShowRecipes(RecipeFilterType.Favorite));

        public ICommand ShowMyRecipesCommand => new Command(() => ShowRecipes(RecipeFilterType.Mine));

        public ICommand ShowSettingsCommand => new Command(() => Show(new ShowSettingsMessage(this)));

        public ICommand ReferralCommand => new Command(() => Show(new ShowReferralHomeMessage(this)));

        public ICommand ContactUsCommand => new Command(() => Show(new ShowContactUsMessage(this)));

        public ICommand LogoutCommand => new Command(() => Show(new LogoutMessage(this)));

        public override void Init(object initData)
        {
            base.Init(initData);

            User = userService.GetCurrentUser();
            Mentor = mentorService.GetMyMentor();

            Messenger.Instance.Subscribe<UserChangedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<UserRefreshedMessage>(message => User = message.User);
            Messenger.Instance.Subscribe<MentorChangedMessage>(message => Mentor = message.Mentor);
        }

        void ShowRecipes(RecipeFilterType filterType)
        {
            // The filter message goes out first, then the tab switch, so the recipes tab is asked
            // for the filtered list before it is shown.
            Show(new ShowRecipeMessage(this, filterType));
            Messenger.Instance.Publish(new SwitchTabMessage(this, typeof(RecipesHomePageModel)));
        }

        void Show<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            // The menu is closed only when the current page is a MasterDetailPage; otherwise the
            // message is still published and the menu is left as is.
            if (CurrentPage is MasterDetailPage masterDetailPage)
            {
                masterDetailPage.IsPresented = false;
            }

            Messenger.Instance.Publish(message);
        }
    }
}
