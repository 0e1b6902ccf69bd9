/*
 * Backs the oil tab's list: it lists the matching oils by name, and when there is search text it
 * appends matching use categories and recipe suggestions after the oils. Items is a mixed list,
 * and ItemClickCommand dispatches on each item's type to the oil page, a use message, or the
 * recipe page. The page model also reloads on OilsUpdatedMessage, and on ShowOilMessage it
 * switches to this tab and opens that oil.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Models.Search;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SolsaNo.PageModels.Oils
{
    /// <summary>
    /// All oils by name; while searching, the oils starting with the text, the uses containing it
    /// and the recipe titles suggested for it.
    /// </summary>
    public class OilHomePageModel : BasePageModel
    {
        readonly IOilService oilService;
        readonly IUseCategoryService useCategoryService;
        readonly ISearchService searchService;
        readonly IRecipeService recipeService;

        public OilHomePageModel(IOilService oilService, IUseCategoryService useCategoryService, ISearchService searchService, IRecipeService recipeService)
        {
            this.oilService = oilService;
            this.useCategoryService = useCategoryService;
            this.searchService = searchService;
            this.recipeService = recipeService;

            // Subscriptions are made in the constructor rather than Init; the reload is sent to
            // the main thread since Load sets the bound Items.
            Messenger.Instance.Subscribe<OilsUpdatedMessage>(message => Device.BeginInvokeOnMainThread(Load));
            Messenger.Instance.Subscribe<ShowOilMessage>(async message =>
            {
                Messenger.Instance.Publish(new SwitchTabMessage(this, typeof(OilHomePageModel)));
                await CoreMethods.PushPageModel<OilDetailPageModel>(message.Oil);
            });
        }

        public List<object> Items { get; set; }

        public string SearchText { get; set; }

        public ICommand ItemClickCommand => new Command<object>(async item =>
        {
            switch (item)
            {
                case Oil oil:
                    await CoreMethods.PushPageModel<OilDetailPageModel>(oil);
                    break;
                case UseCategory useCategory:
                    Messenger.Instance.Publish(new ShowUseMessage(this, useCategory));
                    break;
                case SuggesterResult.Suggestion suggestion:
                    // A suggestion carries only an Id; if the recipe lookup returns null the tap
                    // does nothing.
                    var recipe = await recipeService.GetRecipeAsync(suggestion.Id);
                    if (recipe != null)
                        await CoreMethods.PushPageModel<RecipeDetailPageModel>(recipe);
                    break;
            }
        });

        /// <summary>
        /// The parameter is the badge letter of a legend item.
        /// </summary>
        public ICommand ShowExplanationCommand => new Command<string>(letter =>
        {
            if (letter != null && OilDetailPageModel.attributeNames.TryGetValue(letter, out var name))
            {
                UserDialogs.Instance.Alert($"Oils showing this badge are {name}.", name);
            }
        });

        public ICommand DilutionChartCommand => new Command(async () => await CoreMethods.PushPageModel<DilutionChartPageModel>());

        public override void Init(object initData)
        {
            base.Init(initData);

            Load();
        }

        void OnSearchTextChanged()
        {
            // Reloads the list for the new search text.
            Load();
        }

        async void Load()
        {
            // Null is treated as empty, and with empty text only oils are added.
            var search = SearchText ?? "";
            var items = new List<object>((await oilService.GetFilteredOilsAsync(search)).OrderBy(x => x.Name));
            if (search != "")
            {
                items.AddRange(await useCategoryService.GetFilteredTagsAsync(search));
                items.AddRange(await searchService.GetSuggestions(search));
            }

            // Loads overlap while the user types; a result is kept only if the search text still
            // equals the text it was built for. For example, after typing "la" then "lav", the
            // "la" result is dropped if it finishes once the text is already "lav".
            if (search == (SearchText ?? ""))
                Items = items;
        }
    }
}
