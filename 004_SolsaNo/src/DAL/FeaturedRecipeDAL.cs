/*
 * Stores featured recipes in the shared JSON file store, adding nothing of its own.
 */
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.DAL
{
    public class FeaturedRecipeDAL : BaseFileDAL<FeaturedRecipe>, IFeaturedRecipeDAL
    {
    }
}
