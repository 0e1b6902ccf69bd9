using System.Collections.Generic;
using System.Windows.Input;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    public class AddRecipePageModel : BasePageModel
    {
        readonly IUserService userService;

        public AddRecipePageModel(IUserService userService)
        {
            this.userService = userService;
        }

        public Recipe Recipe { get; set; }

        public User User { get; set; }

        public ICommand AddIngredientCommand => new Command(async () =>
            await CoreMethods.PushPageModel<AddEditIngredientPageModel>(new RecipeIngredient()));

        /// <summary>
        /// Init data: the recipe to edit, or nothing for a new one.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            Recipe = initData as Recipe ?? new Recipe();
            User = userService.GetCurrentUser();
        }

        /// <summary>
        /// A saved ingredient comes back here; a new one joins the recipe.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is RecipeIngredient ingredient)
            {
                if (Recipe.RecipeIngredients == null)
                {
                    Recipe.RecipeIngredients = new List<RecipeIngredient>();
                }

                if (!Recipe.RecipeIngredients.Contains(ingredient))
                {
                    Recipe.RecipeIngredients.Add(ingredient);
                }
            }
        }
    }
}
