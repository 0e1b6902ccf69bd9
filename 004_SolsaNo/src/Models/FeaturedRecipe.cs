/*
 * A Recipe subtype that adds no members of its own.
 */
namespace SolsaNo.Models
{
    public class FeaturedRecipe : Recipe
    {
        #region Constructors

        public FeaturedRecipe()
        {
        }

        #endregion
    }
}
