/*
 * Downloads featured recipes into their DAL, using the base service's behaviour unchanged.
 */
using SolsaNo.DAL.Interfaces;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    public class FeaturedRecipeDownloadService : BaseDownloadDataService<FeaturedRecipe>
    {
        public FeaturedRecipeDownloadService(IFeaturedRecipeDAL dal) : base(dal)
        {
        }
    }
}
