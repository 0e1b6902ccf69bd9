/*
 * Declares the recipe operations: fetching one recipe or paged, filtered, category or author
 * lists; voting, favoriting, saving, deleting and hiding; and testimonials with approval states
 * and ratings. A separate contract returns search suggestions. Nearly every member returns a Task
 * for callers to await.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaNo.Models;
using SolsaNo.Models.Search;

namespace SolsaNo.Services.Interfaces
{
    public interface IRecipeService
    {
        Task<Recipe> GetRecipeAsync(Guid recipeId);

        /// <summary>
        /// Here skip and take have no defaults, so every caller must state the page explicitly.
        /// </summary>
        Task<List<Recipe>> GetAllRecipesAsync(string filter, int skip, int take);
        /// <summary>
        /// Callers that omit paging get skip 0 and take 10.
        /// </summary>
        Task<List<Recipe>> GetRecipesByUseCategoryAsync(Guid useCategoryId, int skip = 0, int take = 10);
        Task<List<Recipe>> GetRecipesByAuthorIdAsync(Guid authorId);
        Task<Recipe> VoteOnRecipeAsync(User userId, Recipe recipe, Vote vote);
        Task<List<Recipe>> GetFavoriteRecipesAsync();
        Task<Recipe> GetCachedRecipeAsync(Guid recipeId);

        Task<Recipe> FavoriteOrUnfavoriteRecipeAsync(Recipe recipe);
        Task<Recipe> SaveAndUploadRecipeAsync(Recipe recipe);
        Task DeleteRecipeAsync(Recipe recipe);

        Task<List<Recipe>> GetFeaturedRecipesAsync();

        /// <summary>
        /// Both overloads return void rather than Task, so there is nothing to await despite the
        /// suffix; one takes a single recipe, the other a list.
        /// </summary>
        void AttachFavoriteStatusAndVoteAsync(Recipe recipe);
        void AttachFavoriteStatusAndVoteAsync(List<Recipe> recipes);
        Task SubmitTestimonialAsync(RecipeTestimonial testimonial);
        Task<List<RecipeTestimonial>> GetUnapprovedTestimonialsAsync();
        Task<RecipeTestimonial> GetRecipeTestimonialForUser(Guid recipeId, Guid userId);
        Task SetTestimonialApprovalStatusAsync(Guid id, ApprovalStatus status);
        Task ToggleRecipeTestimonialRatingAsync(RecipeTestimonial recipeTestimonial);
        Task ReportRecipe(Recipe recipe, string message);
        Task HideRecipe(Guid recipeId);
    }

    /// <summary>
    /// Search suggestions come back as the nested SuggesterResult.Suggestion type.
    /// </summary>
    public interface ISearchService
    {
        Task<List<SolsaNo.Models.Search.SuggesterResult.Suggestion>> GetSuggestions(string search);
    }
}
