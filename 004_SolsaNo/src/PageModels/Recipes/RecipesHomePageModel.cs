/*
 * Runs the recipes tab list. LoadAsync fetches a page for the current FilterType through
 * GetRecipesAsync and either replaces Recipes or appends to it. The loads counter lets only the
 * newest first-page load, or a suggestion result, write to the list. ShowFilter is reached from
 * messages, the newest command or a picked suggestion; it sets the filter, returns to the root
 * page and reloads. Recipe change messages reload the current filter, and typed text swaps the
 * list for suggestions until it is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Models.Search;
using SolsaNo.PageModels.Base;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    /// <summary>
    /// The recipes tab: the newest recipes page by page, or those of a use or a picked search, or the
    /// user's favourites or own recipes. While search text is typed the list shows title suggestions.
    /// </summary>
    public class RecipesHomePageModel : BasePageModel
    {
        readonly IRecipeService recipeService;
        readonly IUserService userService;
        readonly ISearchService searchService;
        readonly IFeaturedRecipeService featuredRecipeService;
        readonly IInsightService insightService;
        /// <summary>
        /// How many pages of RecipesToLoad the list holds; the next page starts at pagesLoaded *
        /// RecipesToLoad.
        /// </summary>
        int pagesLoaded;
        /// <summary>
        /// Bumped by every first-page load and every shown suggestion list; a result whose number
        /// no longer matches is dropped.
        /// </summary>
        int loads;
        string typedText;

        public RecipesHomePageModel(IRecipeService recipeService, IUserService userService, ISearchService searchService,
            IFeaturedRecipeService featuredRecipeService, IInsightService insightService)
        {
            this.recipeService = recipeService;
            this.userService = userService;
            this.searchService = searchService;
            this.featuredRecipeService = featuredRecipeService;
            this.insightService = insightService;
        }

        /// <summary>
        /// Recipes, or search suggestions while text is typed.
        /// </summary>
        public ObservableCollection<object> Recipes { get; set; } = new ObservableCollection<object>();

        public ObservableCollection<Recipe> FeaturedRecipes { get; set; }

        public RecipeFilterType FilterType { get; set; }

        public UseCategory UseCategory { get; set; }

        /// <summary>
        /// The picked suggestion the OnlySearch filter looks for.
        /// </summary>
        public string SearchText { get; set; }

        public bool CanLoadMore { get; set; }

        public bool ShowFeatured => FilterType == RecipeFilterType.Newest && FeaturedRecipes?.Count > 0;

        public bool IsFiltered => FilterType != RecipeFilterType.Newest;

        public string FilterTitle
        {
            get
            {
                switch (FilterType)
                {
                    case RecipeFilterType.UseCategory:
                        return $"Recipes for {UseCategory?.Name}";
                    case RecipeFilterType.Favorite:
                        return "My Favorites";
                    case RecipeFilterType.Mine:
                        return "My Recipes";
                    case RecipeFilterType.OnlySearch:
                        return $"Recipes for \"{SearchText}\"";
                    default:
                        return "Newest Recipes";
                }
            }
        }

        public ICommand ItemSelectedCommand => new Command<object>(async item =>
        {
            // The list holds both recipes and suggestions, so the tapped item's type picks the
            // action.
            if (item is Recipe recipe)
            {
                await CoreMethods.PushPageModel<RecipeDetailPageModel>(recipe);
            }
            else if (item is SuggesterResult.Suggestion suggestion)
            {
                SearchText = suggestion.SearchText;
                await ShowFilter(RecipeFilterType.OnlySearch);
            }
        });

        /// <summary>
        /// Passing null makes the wizard open the stored draft or a new recipe.
        /// </summary>
        public ICommand AddRecipeCommand => new Command(async () => await CoreMethods.PushPageModel<AddRecipePageModel>(null));

        public ICommand LoadMoreCommand => new Command(async () => await LoadAsync(true));

        public ICommand ShowNewestCommand => new Command(async () => await ShowFilter(RecipeFilterType.Newest));

        public override async void Init(object initData)
        {
            base.Init(initData);

            Messenger.Instance.Subscribe<ShowRecipeMessage>(async message => await ShowFilter(message.FilterType));
            Messenger.Instance.Subscribe<ShowUseMessage>(async message =>
            {
                UseCategory = message.UseCategory;
                await ShowFilter(RecipeFilterType.UseCategory);
            });
            // Any recipe change, deletion or own-recipes update reloads the first page of the
            // current filter.
            Messenger.Instance.Subscribe<RecipeChangedMessage>(message => Refresh());
            Messenger.Instance.Subscribe<RecipeDeletedMessage>(message => Refresh());
            Messenger.Instance.Subscribe<MyRecipesUpdatedMessage>(message => Refresh());

            await LoadAsync();
        }

        /// <summary>
        /// Featured recipes come with the synced app data, so they are read each time the tab shows
        /// until some have arrived.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);

            if (FeaturedRecipes?.Count > 0) return;

            FeaturedRecipes = new ObservableCollection<Recipe>(await featuredRecipeService.GetFeaturedRecipesAsync());
        }

        /// <summary>
        /// Blank text brings back the list of the current filter.
        /// </summary>
        public async void SearchTextChanged(string text)
        {
            typedText = text;
            if (string.IsNullOrWhiteSpace(text))
            {
                await LoadAsync();
                return;
            }

            var suggestions = await searchService.GetSuggestions(text);
            // A newer keystroke changed typedText while this request ran, so these suggestions are
            // stale and dropped. For example, results for "ro" arriving after "ros" was typed.
            if (text != typedText) return;

            // Bumping loads makes any recipe load still running discard its result, so it can't
            // overwrite the suggestions.
            loads++;
            CanLoadMore = false;
            Recipes = new ObservableCollection<object>(suggestions);
        }

        async Task ShowFilter(RecipeFilterType filterType)
        {
            FilterType = filterType;
            // Filters show on the tab's root page, so any pushed page is popped first, without
            // animation.
            await CoreMethods.PopToRoot(false);
            await LoadAsync();
        }

        void Refresh()
        {
            // The reload is queued on the main thread, where the bound list is changed.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => await LoadAsync());
        }

        /// <summary>
        /// The first page of the filter, or the next one; a newer first-page load wins over one still running.
        /// </summary>
        async Task LoadAsync(bool more = false)
        {
            // A first-page load takes a new number, while a load-more shares the current one.
            // Starting a filter or a search afterwards therefore drops the load-more too.
            var load = more ? loads : ++loads;
            try
            {
                IsBusy = true;
                // A load-more skips pagesLoaded * RecipesToLoad. If RecipesToLoad were 20 with one
                // page loaded, it would skip 20 and take the next 20.
                var recipes = await GetRecipesAsync(more ? pagesLoaded * Constants.RecipesToLoad : 0, Constants.RecipesToLoad);
                // A newer load or a suggestion list has taken over, so this result is dropped;
                // finally still clears IsBusy.
                if (load != loads) return;

                if (more)
                {
                    recipes.ForEach(Recipes.Add);
                    pagesLoaded++;
                    Messenger.Instance.Publish(new MoreRecipesLoadedMessage(this));
                }
                else
                {
                    Recipes = new ObservableCollection<object>(recipes);
                    pagesLoaded = 1;
                }

                // Favourites and own recipes come in a single call that ignores skip and take, so
                // they never offer more. Other filters stop after a short page or at
                // MaxRecipePagesToLoad pages; with a max of 5, the fifth page sets pagesLoaded to
                // 5 and ends paging.
                CanLoadMore = FilterType != RecipeFilterType.Favorite && FilterType != RecipeFilterType.Mine
                    && recipes.Count == Constants.RecipesToLoad && pagesLoaded < Constants.MaxRecipePagesToLoad;
            }
            catch (Exception ex)
            {
                // Failures are only reported, and the list keeps what it showed before.
                insightService.ReportError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        Task<List<Recipe>> GetRecipesAsync(int skip, int take)
        {
            switch (FilterType)
            {
                case RecipeFilterType.UseCategory:
                    // UseCategory must be set before this filter is chosen, as the ShowUseMessage
                    // handler does.
                    return recipeService.GetRecipesByUseCategoryAsync(UseCategory.Id, skip, take);
                case RecipeFilterType.Favorite:
                    return recipeService.GetFavoriteRecipesAsync();
                case RecipeFilterType.Mine:
                    return recipeService.GetRecipesByAuthorIdAsync(userService.GetCurrentUserId());
                case RecipeFilterType.OnlySearch:
                    return recipeService.GetAllRecipesAsync(SearchText, skip, take);
                default:
                    return recipeService.GetAllRecipesAsync(null, skip, take);
            }
        }
    }
}
