/*
 * Records one user's vote on one recipe.
 */
using System;
namespace SolsaNo.DTO
{
    public class RateRecipeDTO
    {
        public Guid UserId { get; set; }
        public Guid RecipeId { get; set; }
        public Vote Vote { get; set; }
    }
}
