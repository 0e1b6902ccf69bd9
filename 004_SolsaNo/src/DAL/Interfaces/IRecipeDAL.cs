/*
 * Extends the Recipe store with queries for one author's recipes, found by Guid, and for
 * favorites.
 */
using SolsaNo.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.DAL.Interfaces
{
    public interface IRecipeDAL : IBaseDAL<Recipe>
    {
        Task<List<Recipe>> GetMyRecipes(Guid authorId);
        Task<List<Recipe>> GetFavoriteRecipes();
    }
}
