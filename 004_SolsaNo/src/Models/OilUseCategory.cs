/*
 * Pairs an oil with a use category through string ids and records how many recipes they share.
 */
using SolsaNo.Models.Interfaces;

namespace SolsaNo.Models
{
    public class OilUseCategory : DatabaseModel, IDatabaseModel
    {
        #region Properties

        public string UseCategoryId { get; set; }

        public string OilId { get; set; }

        public int RecipeCount { get; set; }

        #endregion
    }
}
