using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using SolsaNo.Models.Interfaces;

namespace SolsaNo.Models
{
    /// <summary>
    /// Property changes are raised by PropertyChanged.Fody. Favorite and the vote flags are kept
    /// with the stored copy, so the local favourites list can filter on them.
    /// </summary>
    public class Recipe : DatabaseModel, IRecipe, INotifyPropertyChanged
    {
        #region Properties

        public Guid AuthorId { get; set; }

        public string Title { get; set; }

        public string Source { get; set; }

        public string Instructions { get; set; }

        public string AuthorTestimonial { get; set; }

        public List<RecipeIngredient> RecipeIngredients { get; set; } = new List<RecipeIngredient>();

        public List<Guid> UseCategoryIds { get; set; } = new List<Guid>();

        public int Rating { get; set; }

        public bool Favorite { get; set; }

        public bool VotedUpByMe { get; set; }

        public bool VotedDownByMe { get; set; }

        public List<RecipeTestimonial> Testimonials { get; set; } = new List<RecipeTestimonial>();

        /// <summary>
        /// The uses named by UseCategoryIds, filled in by whoever shows the recipe.
        /// </summary>
        public List<UseCategory> UseTags { get; set; } = new List<UseCategory>();

        /// <summary>
        /// The same list as RecipeIngredients.
        /// </summary>
        [JsonIgnore]
        public List<RecipeIngredient> Ingredients => RecipeIngredients;

        [JsonIgnore]
        public RecipeTestimonial Testimonial1 => Testimonials?.ElementAtOrDefault(0);

        [JsonIgnore]
        public RecipeTestimonial Testimonial2 => Testimonials?.ElementAtOrDefault(1);

        [JsonIgnore]
        public RecipeTestimonial Testimonial3 => Testimonials?.ElementAtOrDefault(2);

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
