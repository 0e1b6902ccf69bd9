/*
 * Handles recipe operations against the remote API and a local recipe cache, personalized for the
 * current user from IUserService. Recipes fetched from the API get their Favorite and vote flags
 * set from the user's favorite ids and votes before they are returned. Mutations call the API
 * first, then store the updated user through SetCurrentUser and adjust the cache. After those
 * calls, the cache keeps recipes the user favorited or authored and drops others when they are
 * unfavorited. Testimonial calls mostly forward to the API, and the rating toggle mirrors its
 * result in the user and the testimonial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using FreshMvvm;
using SolsaNo.DAL;
using SolsaNo.DAL.Interfaces;
using SolsaNo.DTO;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;
using Refit;

namespace SolsaNo.Services
{
	public class RecipeService : IRecipeService
	{
		private readonly ITochiApi tochiApi;
		private readonly IRecipeDAL recipeDAL;
		/// <summary>
		/// Resolved from FreshIOC when the field is initialized, so IUserService must be registered
		/// before a RecipeService is built.
		/// </summary>
		private IUserService userService = FreshIOC.Container.Resolve<IUserService>();
		public RecipeService(IRecipeDAL recipeDAL, ITochiApi tochiApi)
		{
			this.recipeDAL = recipeDAL;
			this.tochiApi = tochiApi;
		}


		public async Task<Recipe> GetRecipeAsync(Guid recipeId)
		{
		    var recipe = await tochiApi.GetRecipeAsync(recipeId);
		    if (recipe == null)
		        return null;
            // Flags are attached only when the API returns a recipe; a null result returns null
            // before this step.
            AttachFavoriteStatusAndVoteAsync(recipe);
			return recipe;
		}

		public async Task<List<Recipe>> GetAllRecipesAsync(string filter, int skip, int take)
		{
			var recipes = await tochiApi.GetAllRecipesAsync(skip, take, filter);
			AttachFavoriteStatusAndVoteAsync(recipes);
			return recipes;
		}

		public void AttachFavoriteStatusAndVoteAsync(Recipe recipe)
		{
			// Wraps the single recipe in a list so both overloads share one flag routine.
			AttachFavoriteStatusAndVoteAsync(new List<Recipe> { recipe });
		}

		public void AttachFavoriteStatusAndVoteAsync(List<Recipe> recipes)
		{
			// A null list is ignored. Otherwise the current user and its FavoriteRecipeIds and
			// RecipeVotes must be non-null, or the loop throws.
			if (recipes == null)
				return;
			var user = userService.GetCurrentUser();
			foreach (var recipe in recipes)
			{
				recipe.Favorite = user.FavoriteRecipeIds.Contains(recipe.Id);
				var recipeVote = user.RecipeVotes.FirstOrDefault(x => x.RecipeId == recipe.Id);
				// With no vote from this user, VotedUpByMe and VotedDownByMe keep whatever values
				// the recipe arrived with.
				if (recipeVote != null)
				{
					// A vote of -1 sets VotedDownByMe only, and 1 sets VotedUpByMe only. Any other
					// stored value, such as 0, clears both.
					switch (recipeVote.Vote)
					{
						case -1:
							recipe.VotedDownByMe = true;
							recipe.VotedUpByMe = false;
							break;
						case 1:
							recipe.VotedDownByMe = false;
							recipe.VotedUpByMe = true;
							break;
						default:
							recipe.VotedDownByMe = false;
							recipe.VotedUpByMe = false;
							break;
					}
				}
			}
		}
		
		public async Task<List<Recipe>> GetRecipesByUseCategoryAsync(Guid useCategoryId, int skip = 0 , int take = 10)
		{
			var recipes = await tochiApi.GetRecipesByUseCategoryAsync(useCategoryId, skip, take);
			AttachFavoriteStatusAndVoteAsync(recipes);
			return recipes;
		}
		
		public async Task<List<Recipe>> GetRecipesByAuthorIdAsync(Guid authorId)
		{
			// Reads only the local cache and sorts the result by title, so recipes of that author
			// that are not cached are not returned.
			var recipes = await GetRecipesByAuthorAsync(authorId);
			return recipes.OrderBy(x=>x.Title).ToList();
		}
		
		public async Task<Recipe> VoteOnRecipeAsync(User user, Recipe recipe, Vote vote)
		{
		    // The local vote list is updated before the API call, so a user keeps at most one vote
		    // per recipe; Vote.Neutral just removes it.
		    var oldRateRecipe = user.RecipeVotes.FirstOrDefault(x => x.RecipeId == recipe.Id);

		    if (oldRateRecipe != null)
				user.RecipeVotes.Remove(oldRateRecipe);

		    if(vote != Vote.Neutral)
				user.RecipeVotes.Add(new RecipeVote{ RecipeId = recipe.Id, Vote = (int) vote });
			var newRecipe = await tochiApi.VoteOnRecipe(new RateRecipeDTO
			{
                UserId = user.Id,
                RecipeId = recipe.Id,
                Vote = vote
			});
			// The server's recipe replaces the one passed in, so callers must use the returned
			// instance. Its flags are recomputed from the updated vote list before it is cached.
			recipe = newRecipe;
			userService.SetCurrentUser(user);
			AttachFavoriteStatusAndVoteAsync(recipe);
			await recipeDAL.AddOrUpdateAsync(recipe);

			return recipe;
		}
		
		public Task<List<Recipe>> GetFavoriteRecipesAsync()
		{
			return recipeDAL.GetFavoriteRecipes();
		}

		public Task<List<Recipe>> GetRecipesByAuthorAsync(Guid authorId)
		{
			return recipeDAL.GetMyRecipes(authorId);
		}

		public async Task<Recipe> GetCachedRecipeAsync(Guid recipeId)
		{
			return await recipeDAL.GetAsync(recipeId);
		}
		
		public async Task<Recipe> FavoriteOrUnfavoriteRecipeAsync(Recipe recipe)
		{
			var user = userService.GetCurrentUser();

			// The recipe's current Favorite flag is sent as the requested state.
			var isFavorite = recipe.Favorite;

			var updatedUser = await tochiApi.FavoriteRecipe(new FavoriteRecipeDto {
				IsFavorite = isFavorite,
				RecipeId = recipe.Id,
				UserId = user.Id
			});
			
			// Only the favorite id list is taken from the server's user; the other fields of the
			// local user are kept.
			user.FavoriteRecipeIds = updatedUser.FavoriteRecipeIds;
			userService.SetCurrentUser(user);
			
			// Cache rule: a favorited recipe or the user's own recipe is stored. Unfavoriting
			// another author's recipe deletes it locally, while unfavoriting one's own keeps it.
			if (isFavorite || (!isFavorite && recipe.AuthorId == user.Id))
				await recipeDAL.AddOrUpdateAsync(recipe);
			else if (!isFavorite && recipe.AuthorId != user.Id)
				await recipeDAL.DeleteAsync(recipe);

			return recipe;
		}
		
		private async Task SaveRecipesAsync(List<Recipe> recipes)
		{
			if (recipes == null || recipes.Count == 0)
				return;

			await recipeDAL.AddOrUpdateAllAsync(recipes);

		}
		
		public async Task<Recipe> SaveAndUploadRecipeAsync(Recipe recipe)
		{
			// The saved recipe is fetched again through GetRecipeAsync so favorite and vote flags
			// are attached. Only recipes authored by the current user are then cached.
			recipe = await tochiApi.SaveRecipe(new RecipeDto(recipe));
			recipe = await GetRecipeAsync(recipe.Id);

			if (recipe.AuthorId == userService.GetCurrentUser().Id)
				await recipeDAL.AddOrUpdateAsync(recipe);

			return recipe;
		}
		
		public async Task DeleteRecipeAsync(Recipe recipe)
		{
			// The API deletion comes first, so if it throws, the local copy is left in place.
			await tochiApi.DeleteRecipe(recipe.Id);
			await recipeDAL.DeleteAsync(recipe);
		}
		
		public async Task<List<Recipe>> GetFeaturedRecipesAsync()
		{
			List<Recipe> recipe = await tochiApi.GetFeaturedRecipes();
			AttachFavoriteStatusAndVoteAsync(recipe);
			return recipe;
		}

		public async Task SubmitTestimonialAsync(RecipeTestimonial testimonial)
		{
			
			await tochiApi.SubmitTestimonial(testimonial);
		}
		
		public async Task<List<RecipeTestimonial>> GetUnapprovedTestimonialsAsync()
		{
			return await tochiApi.GetUnapprovedTestimonials();
		}
		
		public async Task<RecipeTestimonial> GetRecipeTestimonialForUser(Guid recipeId, Guid userId)
		{
			try {
				return await tochiApi.GetRecipeTestimonialForUser(recipeId, userId);
			} catch (Exception ex) {
				// A 404 means the user has no testimonial for this recipe and returns null
				// silently. Other errors are reported and also return null, so callers see the
				// same result for both.
				if (ex is ApiException exception && exception.StatusCode == HttpStatusCode.NotFound) {
					return null;
				}
				FreshIOC.Container.Resolve<IInsightService>().ReportError(ex);
				return null;
			}
		}

		public async Task SetTestimonialApprovalStatusAsync(Guid id, ApprovalStatus status)
		{
			await tochiApi.SetTestimonialApprovalStatus(new SetRecipeApprovalStatusDto {
				Id = id,
				Status = status
			});
		}

		public async Task ToggleRecipeTestimonialRatingAsync(RecipeTestimonial testimonial)
		{
			var currentUser = userService.GetCurrentUser();
			var rate = await tochiApi.ToggleRecipeTestimonialRating(currentUser.Id, testimonial.Id);
			// A null rating list is replaced by an empty one before adding or removing.
			currentUser.RecipeTestimonialRatings = currentUser.RecipeTestimonialRatings ?? new List<RecipeTestimonialRating>();
			// A non-null result means the API added this user's rating, and null means it removed
			// it. The local count moves to match without a refetch, for example Rating 4 becomes 5
			// after an add.
			if (rate != null) {
				currentUser.RecipeTestimonialRatings.Add(rate);
				testimonial.Rating ++;
			} else {
				var existingRate = currentUser.RecipeTestimonialRatings.FirstOrDefault(x => x.RecipeTestimonialId == testimonial.Id);
				// If no matching rating is found, Remove gets null, and the list is left unchanged
				// while Rating is still decremented.
				currentUser.RecipeTestimonialRatings.Remove(existingRate);
				testimonial.Rating --;
			}
			userService.SetCurrentUser(currentUser);
		}


		public async Task ReportRecipe(Recipe recipe, string message)
		{
			await tochiApi.ReportRecipe(recipe.Id, new ReportRecipeDto {Message = message});
		}

		public async Task HideRecipe(Guid recipeId)
		{
			await tochiApi.HideRecipe(recipeId);
		}
	}
}
