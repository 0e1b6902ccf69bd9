/*
 * Stores recipes in the shared file store. It filters the full stored list in memory for favorites
 * or for one author's recipes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class RecipeDAL : BaseFileDAL<Recipe>, IRecipeDAL
    {
        /// <summary>
        /// Reads the whole file on each call. A read failure gives an empty list rather than an
        /// error.
        /// </summary>
        public async Task<List<Recipe>> GetFavoriteRecipes()
        {
            var allRecipes = await GetAllAsync();
            return allRecipes.Where(x => x.Favorite).ToList();
        }

        public async Task<List<Recipe>> GetMyRecipes(Guid authorId)
        {
            var allRecipes = await GetAllAsync();
            return allRecipes.Where(x => x.AuthorId == authorId).ToList();
        }
    }
}
