/*
 * Names a user, by string Id, and the testimonial whose rating is toggled.
 */
using System;
namespace SolsaNo.DTO
{
    public class ToggleRecipeTestimonialRatingDto
    {
        public string UserId { get; set; }
        public Guid RecipeTestimonialId { get; set; }
    }
}
