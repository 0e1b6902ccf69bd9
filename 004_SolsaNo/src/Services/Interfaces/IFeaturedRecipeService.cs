/*
 * Asynchronously returns featured recipes as an enumerable rather than a list.
 */
using SolsaNo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IFeaturedRecipeService
    {
        Task<IEnumerable<Recipe>> GetFeaturedRecipesAsync();
    }
}
