/*
 * Downloads recipes, flagging favourites from the stored user while converting. It then announces
 * only the current user's own recipes, read back from the DAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services.DownloadServices
{
    /// <summary>
    /// Takes both the user's own recipes and their favourites; a recipe is marked Favorite when the stored user
    /// lists it among FavoriteRecipeIds.
    /// </summary>
    public class RecipeDownloadService : BaseDownloadDataService<Recipe>
    {
        /// <summary>
        /// The same DAL handed to the base, kept as IRecipeDAL so GetMyRecipes can be called.
        /// </summary>
        private readonly IRecipeDAL recipeDAL;
        private readonly IUserService userService;

        public RecipeDownloadService(IRecipeDAL dal, IUserService userService) : base(dal)
        {
            recipeDAL = dal;
            this.userService = userService;
        }

        protected override IEnumerable<Recipe> Convert(object data)
        {
            var favoriteIds = userService.GetCurrentUser()?.FavoriteRecipeIds ?? new List<Guid>();

            // Select is lazy, so Favorite is set only as the result is enumerated, against the ids
            // read above. With favourites [A], recipes A and B come out true and false; with no
            // stored user, every recipe comes out false.
            return (data as IEnumerable<Recipe>)?.Select(recipe =>
            {
                recipe.Favorite = favoriteIds.Contains(recipe.Id);
                return recipe;
            });
        }

        protected override async Task PublishAsync()
        {
            Messenger.Instance.Publish(new MyRecipesUpdatedMessage(this, await recipeDAL.GetMyRecipes(userService.GetCurrentUserId())));
        }
    }
}
