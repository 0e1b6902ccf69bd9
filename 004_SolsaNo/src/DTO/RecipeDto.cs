/*
 * Copies the shared recipe fields of any IRecipe into a plain object.
 */
using System;
using System.Collections.Generic;
using SolsaNo.Models;
using SolsaNo.Models.Interfaces;

namespace SolsaNo.DTO
{
	public class RecipeDto : IRecipe
	{
		public Guid Id { get; set; }
		public Guid AuthorId { get; set; }
		public string Title { get; set; }
		public string Source { get; set; }
		public string Instructions { get; set; }
		public List<RecipeIngredient> RecipeIngredients { get; set; }
		public string AuthorTestimonial { get; set; }
		public List<Guid> UseCategoryIds { get; set; }

		/// <summary>
		/// Copies references, not contents. The ingredient and category lists stay shared with the
		/// source recipe, so a change to one list shows in the other.
		/// </summary>
		public RecipeDto(IRecipe recipe)
		{
			Id = recipe.Id;
			AuthorId = recipe.AuthorId;
			Title = recipe.Title;
			Source = recipe.Source;
			Instructions = recipe.Instructions;
			RecipeIngredients = recipe.RecipeIngredients;
			AuthorTestimonial = recipe.AuthorTestimonial;
			UseCategoryIds = recipe.UseCategoryIds;
		}
	}
}
