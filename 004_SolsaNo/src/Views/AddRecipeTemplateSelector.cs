/*
 * Chooses the view that renders each step of the add-recipe flow from the type of the bound item.
 * The general, ingredients and instructions view models each get their own template, and the
 * preview takes everything else.
 */
using SolsaNo.PageModels.Recipes;
using SolsaNo.Views.Recipes;
using Xamarin.Forms;

namespace SolsaNo.Views
{
	class AddRecipeTemplateSelector : DataTemplateSelector
	{
		private readonly DataTemplate generalDataTemplate;
		private readonly DataTemplate ingredientsDataTemplate;
		private readonly DataTemplate instructionsDataTemplate;
		private readonly DataTemplate previewDataTemplate;
		
		/// <summary>
		/// The four templates are built once here and reused on every selection.
		/// </summary>
		public AddRecipeTemplateSelector()
		{
			this.generalDataTemplate = new DataTemplate(typeof(AddRecipeGeneralView));
			this.ingredientsDataTemplate = new DataTemplate(typeof(AddRecipeIngredientView));
			this.instructionsDataTemplate = new DataTemplate(typeof(AddRecipeInstructionsPage));
			this.previewDataTemplate = new DataTemplate(typeof(AddRecipePreviewView));
		}

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item is AddRecipeGeneralViewModel)
			{
				return this.generalDataTemplate;
			}

			if (item is AddRecipeIngredientsViewModel)
			{
				return this.ingredientsDataTemplate;
			}

			if (item is AddRecipeInstructionsViewModel)
			{
				return this.instructionsDataTemplate;
			}

			// This runs when none of the three type checks match, which includes a null item.
			return this.previewDataTemplate;
		}
	}
}
