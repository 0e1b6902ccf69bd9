using System;

namespace SolsaNo.Models
{
    /// <summary>
    /// Vote holds the int value of a SolsaNo.Vote: 1 up, -1 down.
    /// </summary>
    public class RecipeVote
    {
        public Guid RecipeId { get; set; }

        public int Vote { get; set; }
    }
}
