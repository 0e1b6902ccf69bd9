/*
 * Edits one recipe ingredient. Init takes the ingredient or starts a blank one, sets the title
 * from whether it has a name, and loads the stored oils for OilNames. Save links the ingredient to
 * a matching oil and hands it back to AddRecipePageModel.ReverseInit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    public class AddEditIngredientPageModel : BasePageModel
    {
        readonly IOilService oilService;
        /// <summary>
        /// Starts empty so Save can match against it before the oils arrive, and is kept when the
        /// service returns null.
        /// </summary>
        List<Oil> oils = new List<Oil>();

        public AddEditIngredientPageModel(IOilService oilService)
        {
            this.oilService = oilService;
        }

        public string PageTitle { get; set; }

        public RecipeIngredient Ingredient { get; set; }

        public List<string> Units => Constants.IngredientUnits;

        public List<string> OilNames { get; set; }

        public ICommand CancelCommand => new Command(async () => await CoreMethods.PopPageModel());

        /// <summary>
        /// An ingredient named like a stored oil is linked to that oil; the ingredient goes back to
        /// the page below.
        /// </summary>
        public ICommand SaveCommand => new Command(async () =>
        {
            // Matching trims the typed name and ignores case, so " rose " links to an oil named
            // "Rose". With no match, OilId becomes null, which unlinks an ingredient that was
            // linked before.
            var oil = oils.FirstOrDefault(x => string.Equals(x.Name, Ingredient.Name?.Trim(), StringComparison.OrdinalIgnoreCase));
            Ingredient.OilId = oil?.Id;

            await CoreMethods.PopPageModel(Ingredient);
        });

        public override async void Init(object initData)
        {
            base.Init(initData);

            Ingredient = initData as RecipeIngredient ?? new RecipeIngredient();
            PageTitle = string.IsNullOrEmpty(Ingredient.Name) ? "Add Ingredient" : "Edit Ingredient";

            oils = await oilService.GetOilsAsync() ?? oils;
            OilNames = oils.Select(x => x.Name).ToList();
        }
    }
}
