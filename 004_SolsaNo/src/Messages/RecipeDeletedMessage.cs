/*
 * Message naming a deleted recipe only by its Guid id, without carrying the recipe itself.
 */
using System;

namespace SolsaNo.Messages
{
    public class RecipeDeletedMessage : MvxMessage
    {
        public Guid RecipeId { get; set; }

        public RecipeDeletedMessage(object sender, Guid recipeId) : base(sender)
        {
            RecipeId = recipeId;
        }
    }
}
