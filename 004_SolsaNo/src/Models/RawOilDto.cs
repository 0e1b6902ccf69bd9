/*
 * A single payload that bundles contacts, oils, top uses, categories, view instructions, the user,
 * the mentor and favorite recipes, stamped with a server time.
 */
using System;
using System.Collections.Generic;

namespace SolsaNo.Models
{
    public class RawOilDto
    {

        #region Properties
        /// <summary>
        /// When the JSON being read has no ServerTime, the value stays at the UTC time this object
        /// was created.
        /// </summary>
        public DateTimeOffset ServerTime { get; set; } = DateTimeOffset.UtcNow;

        public List<Contact> Contacts { get; set; }


        public List<Oil> Oils { get; set; }


        public List<OilTopUses> OilTopUses { get; set; }


        public List<UseCategory> UseCategories { get; set; }


        public List<ViewInstruction> ViewInstructions { get; set; }

        public List< TopLevelUseCategory> TopLevelUseCategories { get; set; }

        public User User { get; set; }


        public Mentor Mentor { get; set; }


        public List<UserFavoriteRecipe> UserFavoriteRecipes { get; set; }


        #endregion
    }
}
