/*
 * Bundles the shared app reference data into one object: use categories, top-level categories with
 * Ids, oils, FAQs, view instructions and featured recipes.
 */
using System.Collections.Generic;
using SolsaNo.Models;

namespace SolsaNo.DTO
{
    public class AppDataDownloadDto
    {
        public IEnumerable<UseCategory> UseCategories { get; set; }
        public IEnumerable<TopLevelUseCategoryDtoWithId> TopLevelUseCategories { get; set; }
        public IEnumerable<Oil> Oils { get; set; }
        public IEnumerable<FAQ> Faqs { get; set; }
        public IEnumerable<ViewInstruction> ViewInstructions { get; set; }
        public IEnumerable<FeaturedRecipe> FeaturedRecipes { get; set; }
    }
}
