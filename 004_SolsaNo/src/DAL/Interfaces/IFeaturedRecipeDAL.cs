/*
 * IBaseDAL specialised to FeaturedRecipe, adding no members of its own.
 */
using SolsaNo.Models;

namespace SolsaNo.DAL.Interfaces
{
    public interface IFeaturedRecipeDAL : IBaseDAL<FeaturedRecipe>
    {
    }
}
