/*
 * View model for the instructions and testimonial step of adding a recipe. Its commands publish
 * popup messages through the Messenger, either editor popups bound to this model or content views
 * bound to the recipe or the author's testimonial. Cancel runs the owner's callback, then hides
 * the popup.
 */
using System;
using System.Windows.Input;
using System.Linq;


using Xamarin.Forms;




using FreshMvvm;
using SolsaNo.Models;
using SolsaNo.Messages;
using SolsaNo.Services;
using SolsaNo.Views.Recipes;
using SolsaNo.PageModels.Recipes;

namespace SolsaNo.PageModels.Recipes
{
	public class AddRecipeInstructionsViewModel : BaseRecipePageViewModel
	{
		readonly Action recipeChangedCallback;  
		RecipeTestimonial cmt;

		public AddRecipeInstructionsViewModel(Recipe recipe, AddRecipePageModel pageModel, Action recipeChangedCallback) : base(recipe, pageModel)
		{
			this.AuthorTestimonial = new RecipeTestimonial();
			// Finds the testimonial whose AuthorId matches the current user. A null recipe, list
			// or user, or no match, yields null, which triggers the fallback below.
			this.AuthorTestimonial = Recipe?.Testimonials?.FirstOrDefault(x => x.AuthorId == AddRecipePageModel?.User?.Id);
			if (AuthorTestimonial == null)
			{
				AuthorTestimonial = new RecipeTestimonial() { Testimonial = Recipe?.AuthorTestimonial };
			}

			this.recipeChangedCallback = recipeChangedCallback;
		}

		public Command InstructionsCommand
		{
			get
			{
				return new Command(() =>{
					// Binding the popup to this model lets its buttons reach CancelCommand and
					// AuthorTestimonial.
					Messenger.Instance.PublishAsync(new ShowPopupMessage(this, null, new AddRecipeInstructionPopupView() { BindingContext = this }));
				});
			}
		}

		public Command AuthorTestimonialCommand
		{
			get
			{
				return new Command(() =>
				{
					Messenger.Instance.PublishAsync(new ShowPopupMessage(this, null, new AddRecipeTestimonialPopupView() { BindingContext = this }));
				});
			}
		}

		public ICommand CancelCommand
		{
			get
			{
				return new Command(() => HidePopup());
			}
		}

		public ICommand ShowInstructionsCommand
		{
			get
			{
				return new Command(() =>
				{
					Messenger.Instance.PublishAsync(new ShowPopupMessage(this, null, new AddRecipeInstructionsContentView() { BindingContext = Recipe }));
				});
			}
		}

		public ICommand ShowTestimonialCommand
		{
			get
			{
				return new Command(() =>
				{
					Messenger.Instance.PublishAsync(new ShowPopupMessage(this, null, new AddRecipeTestimonialContentView() { BindingContext = AuthorTestimonial }));
				});
			}
		}

		public RecipeTestimonial AuthorTestimonial
		{
			get
			{
				return cmt;
			}
			set
			{
				// Skips notifications when the same instance is assigned again.
				if (Equals(cmt, value))
					return;
				cmt = value;
				RaisePropertyChanged("ShowTestimonialCommand");
				RaisePropertyChanged("AuthorTestimonial");
			}
		}

		void HidePopup()
		{
			// Invoking a null callback throws, so the constructor's caller must supply one.
			recipeChangedCallback();
			Messenger.Instance.Publish(new HidePopupMessage(this));
		}
	}

}
