/*
 * Settable recipe shape: AuthorId and UseCategoryIds link by Guid, ingredients are
 * RecipeIngredient objects, and the remaining members are text.
 */
using System;
using System.Collections.Generic;

namespace SolsaNo.Models.Interfaces
{
    public interface IRecipe
    {
        Guid Id { get; set; }
        Guid AuthorId { get; set; }
        string Title { get; set; }
        string Source { get; set; }
        string Instructions { get; set; }
        List<RecipeIngredient> RecipeIngredients { get; set; }
        string AuthorTestimonial { get; set; }
        List<Guid> UseCategoryIds { get; set; }

    }
}
