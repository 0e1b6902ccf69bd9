/*
 * Marks or unmarks one recipe as a favorite for one user.
 */
using System;
namespace SolsaNo.DTO
{
    public class FavoriteRecipeDto
    {
	    public Guid UserId { get; set; }
	    public Guid RecipeId { get; set; }
	    public bool IsFavorite { get; set; }
    }
}
