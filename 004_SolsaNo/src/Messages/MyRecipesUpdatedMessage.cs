/*
 * Message carrying the updated list of recipes. The property is get-only, yet it holds the
 * sender's own List instance rather than a copy.
 */
using SolsaNo.Models;
using System.Collections.Generic;

namespace SolsaNo.Messages
{
    public class MyRecipesUpdatedMessage : MvxMessage
    {
        public MyRecipesUpdatedMessage(object sender, List<Recipe> myRecipes) : base(sender)
        {
            MyRecipes = myRecipes;
        }

        public List<Recipe> MyRecipes { get; }
    }
}
