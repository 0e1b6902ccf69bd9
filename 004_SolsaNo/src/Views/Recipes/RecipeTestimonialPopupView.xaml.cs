/*
 * Popup that shows one recipe testimonial and lets the current user like or unlike it. Two
 * buttons, one for each state, run the same toggle. After each toggle, the visible button is
 * chosen again from the current user's stored ratings for this testimonial's Id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeTestimonialPopupView: ContentPopupView
    {
		private readonly IUserService userService = FreshMvvm.FreshIOC.Container.Resolve<IUserService>();
		private readonly IRecipeService recipeService = FreshMvvm.FreshIOC.Container.Resolve<IRecipeService>();

		private RecipeTestimonial testimonial;
        public RecipeTestimonial Testimonial
        {
            get => testimonial;
            set
            {
                // Skips the change notification when the same testimonial is assigned again.
                if (Equals (testimonial, value))
                    return;
                testimonial = value;
                OnPropertyChanged ();
            }
        }

        public RecipeTestimonialPopupView(RecipeTestimonial testimonial)
        {
            InitializeComponent();

            Testimonial = testimonial;
            // Binding to the view itself lets the XAML reach Testimonial directly.
            BindingContext = this;

			btnLike.Clicked += async (s, e) => await ToggleLike();
			btnLikeToggled.Clicked += async (s, e) => await ToggleLike();

            AdjustButtons();
        }

		private void AdjustButtons()
		{
			var user = userService.GetCurrentUser();
			// Putting an empty list on the user object in place of a null one lets the lookup run,
			// and the unliked button is shown.
			user.RecipeTestimonialRatings = user.RecipeTestimonialRatings
				?? new System.Collections.Generic.List<RecipeTestimonialRating>();

			if (user.RecipeTestimonialRatings.Where(x => x.RecipeTestimonialId == Testimonial.Id).FirstOrDefault() != null)
			{
				btnLike.IsVisible = false;
				btnLikeToggled.IsVisible = true;
			}
			else 
			{
				btnLike.IsVisible = true;
				btnLikeToggled.IsVisible = false;
			}
		}

		async Task ToggleLike()
		{
			UserDialogs.Instance.ShowLoading();
			try
			{
				await recipeService.ToggleRecipeTestimonialRatingAsync(Testimonial);
			}
			catch (Exception)
			{
				UserDialogs.Instance.HideLoading();
				UserDialogs.Instance.Alert("Unable to like. Please try again later.", "Unable to Like");
			}


			// Runs after success and after failure, so the buttons are resynced with the user's
			// ratings either way.
			UserDialogs.Instance.HideLoading();

			AdjustButtons();
		}
    }
}
