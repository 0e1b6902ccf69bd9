using System;

namespace SolsaNo.Models
{
    /// <summary>
    /// The current user's like of one testimonial.
    /// </summary>
    public class RecipeTestimonialRating
    {
        public Guid RecipeTestimonialId { get; set; }
    }
}
