/*
 * Returns the featured recipes as the local featured-recipe store holds them, with no sorting,
 * filtering or network call.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using SolsaNo.Services.Interfaces;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.DAL.Interfaces;

namespace SolsaNo.Services
{
    public class FeaturedRecipeService : IFeaturedRecipeService
    {

        private readonly IFeaturedRecipeDAL dal;

        public FeaturedRecipeService(IFeaturedRecipeDAL dal)
        {
            this.dal = dal;

        }

        public async Task<IEnumerable<Recipe>> GetFeaturedRecipesAsync()
        {
            return await dal.GetAllAsync();
        }
    }
}
