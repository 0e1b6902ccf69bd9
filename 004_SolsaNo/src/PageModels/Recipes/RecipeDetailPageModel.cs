using System.Windows.Input;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Interfaces;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    public class RecipeDetailPageModel : BasePageModel, IRecipeDetailPageModel
    {
        readonly IUserService userService;
        readonly IOilService oilService;

        public RecipeDetailPageModel(IUserService userService, IOilService oilService)
        {
            this.userService = userService;
            this.oilService = oilService;
        }

        public Recipe Recipe { get; set; }

        public User User { get; set; }

        /// <summary>
        /// Opens the oil of a tapped ingredient; ingredients that are no oil do nothing.
        /// </summary>
        public ICommand ShowOilsCommand => new Command<RecipeIngredient>(async ingredient =>
        {
            if (ingredient?.OilId == null) return;

            var oil = await oilService.GetOilAsync(ingredient.OilId.Value);
            if (oil != null)
            {
                await CoreMethods.PushPageModel<OilDetailPageModel>(oil);
            }
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            Recipe = initData as Recipe;
            User = userService.GetCurrentUser();
        }
    }
}
