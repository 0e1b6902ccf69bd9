/*
 * Shows one recipe and runs the user's actions on it: vote, favourite, share, testimonials,
 * report, edit, delete and hide. Init shows the passed recipe, then replaces it with the server's
 * copy. Replacements go through SetRecipe, so the uses are looked up from the recipe's ids first.
 * Service calls wrapped in Run have their exceptions reported and turned into a false result.
 * Changes are published as RecipeChangedMessage or RecipeDeletedMessage, which
 * RecipesHomePageModel reloads on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Interfaces;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using SolsaNo.Views;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    public class RecipeDetailPageModel : BasePageModel, IRecipeDetailPageModel
    {
        readonly IUserService userService;
        readonly IOilService oilService;
        readonly IRecipeService recipeService;
        readonly IUseCategoryService useCategoryService;
        readonly IInsightService insightService;

        public RecipeDetailPageModel(IUserService userService, IOilService oilService, IRecipeService recipeService,
            IUseCategoryService useCategoryService, IInsightService insightService)
        {
            this.userService = userService;
            this.oilService = oilService;
            this.recipeService = recipeService;
            this.useCategoryService = useCategoryService;
            this.insightService = insightService;
        }

        public Recipe Recipe { get; set; }

        public User User { get; set; }

        /// <summary>
        /// Opens the oil of a tapped ingredient; ingredients that are no oil do nothing.
        /// </summary>
        public ICommand ShowOilsCommand => new Command<RecipeIngredient>(async ingredient =>
        {
            // OilId is set by AddEditIngredientPageModel when the ingredient name matched a stored
            // oil.
            if (ingredient?.OilId == null) return;

            var oil = await oilService.GetOilAsync(ingredient.OilId.Value);
            // An oil id the service doesn't know is ignored rather than opening a page.
            if (oil != null)
            {
                await CoreMethods.PushPageModel<OilDetailPageModel>(oil);
            }
        });

        /// <summary>
        /// Sections are joined with blank lines and empty ones are dropped. For example, a recipe
        /// with no uses, instructions or source shares just its title and ingredient lines.
        /// </summary>
        public ICommand ShareCommand => new Command(async () => await CrossShare.Current.Share(new ShareMessage
        {
            Text = string.Join("\n\n", new[]
            {
                Recipe.Title,
                string.Join(", ", Recipe.UseTags.Select(x => x.Name)),
                string.Join("\n", Recipe.Ingredients.Select(x => x.FormattedName)),
                Recipe.Instructions,
                string.IsNullOrWhiteSpace(Recipe.Source) ? null : $"Source: {Recipe.Source}"
            }.Where(x => !string.IsNullOrWhiteSpace(x)))
        }));

        public ICommand ToggleVoteCommand => new Command(async () => await Run(async () =>
        {
            // Voting while already voted up sends Neutral, which takes the vote back; the recipe
            // the service returns replaces the shown one.
            await SetRecipe(await recipeService.VoteOnRecipeAsync(User, Recipe, Recipe.VotedUpByMe ? Vote.Neutral : Vote.Up));
            // Published after the replacement, so listeners get the recipe the service returned.
            Messenger.Instance.Publish(new RecipeChangedMessage(this, Recipe));
        }, "Unable to vote. Please try again later."));

        /// <summary>
        /// The service reads the new state from the recipe, so it is flipped first and back on failure.
        /// </summary>
        public ICommand ToggleFavoriteCommand => new Command(async () =>
        {
            Recipe.Favorite = !Recipe.Favorite;
            // Run returns false on an exception, and the second flip then restores the shown
            // state.
            if (!await Run(() => recipeService.FavoriteOrUnfavoriteRecipeAsync(Recipe), "Unable to change your favorites. Please try again later."))
            {
                Recipe.Favorite = !Recipe.Favorite;
                return;
            }
            Messenger.Instance.Publish(new RecipeChangedMessage(this, Recipe));
        });

        public ICommand ShowTestimonialsCommand => new Command(() =>
        {
            var list = new StackLayout { Spacing = 20 };
            foreach (var testimonial in Recipe.Testimonials)
            {
                list.Children.Add(new RecipeTestimonialView { BindingContext = testimonial, MaxLines = 3 });
            }
            // An empty list gets a placeholder label so the popup is never blank.
            if (list.Children.Count == 0)
            {
                list.Children.Add(new Label { Text = "No testimonials yet." });
            }
            // The popup is not navigated to; it is handed over in a ShowPopupMessage.
            Messenger.Instance.Publish(new ShowPopupMessage(this, null, new ContentPopupView { Title = "Testimonials", ContentView = new Xamarin.Forms.ScrollView { Content = list } }));
        });

        /// <summary>
        /// The user's own testimonial is edited again; a new text waits for approval before it shows.
        /// </summary>
        public ICommand AddTestimonialCommand => new Command(async () =>
        {
            // Looks up the user's earlier testimonial first. Its text fills the editor and its Id
            // is sent with the submit, with Guid.Empty when there is none.
            var own = await recipeService.GetRecipeTestimonialForUser(Recipe.Id, User.Id);
            // The save callback runs only when Save is tapped in the popup, inside Run with the
            // failure text.
            ShowEditor("Add Testimonial", own?.Testimonial, async text =>
            {
                await recipeService.SubmitTestimonialAsync(new RecipeTestimonial
                {
                    Id = own?.Id ?? Guid.Empty,
                    RecipeId = Recipe.Id,
                    AuthorId = User.Id,
                    AuthorName = User.FullName,
                    Testimonial = text
                });
                UserDialogs.Instance.Alert("Thank you! Your testimonial will show once it is approved.", "Testimonial Sent");
            }, "Unable to send your testimonial. Please try again later.");
        });

        public ICommand ReportCommand => new Command(() => ShowEditor("Report Recipe", null, async text =>
        {
            // The report carries the whole recipe and the typed reason; its editor starts empty.
            await recipeService.ReportRecipe(Recipe, text);
            UserDialogs.Instance.Alert("Thank you for your report.", "Recipe Reported");
        }, "Unable to report the recipe. Please try again later."));

        /// <summary>
        /// The wizard edits a copy, so leaving it changes nothing here.
        /// </summary>
        public ICommand EditCommand => new Command(async () =>
            await CoreMethods.PushPageModel<AddRecipePageModel>(JsonConvert.DeserializeObject<Recipe>(JsonConvert.SerializeObject(Recipe))));

        public ICommand DeleteCommand => new Command(async () =>
        {
            if (!await UserDialogs.Instance.ConfirmAsync("Delete this recipe?", "Delete Recipe", "Delete", "Cancel")) return;

            if (await Run(() => recipeService.DeleteRecipeAsync(Recipe), "Unable to delete the recipe. Please try again later."))
            {
                // The page is left only after a successful delete. The message carries just the
                // id, since the recipe is gone.
                Messenger.Instance.Publish(new RecipeDeletedMessage(this, Recipe.Id));
                await CoreMethods.PopPageModel();
            }
        });

        public ICommand HideCommand => new Command(async () =>
        {
            if (!await UserDialogs.Instance.ConfirmAsync("Hide this recipe from everyone?", "Hide Recipe", "Hide", "Cancel")) return;

            if (await Run(() => recipeService.HideRecipe(Recipe.Id), "Unable to hide the recipe. Please try again later."))
            {
                // A hidden recipe is announced as changed, not deleted, and the recipes list
                // reloads on either.
                Messenger.Instance.Publish(new RecipeChangedMessage(this, Recipe));
                await CoreMethods.PopPageModel();
            }
        });

        /// <summary>
        /// Shows the recipe at once, then the server's full copy with its testimonials.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            // Init data must be a Recipe; the following lines read it without a null check.
            Recipe = initData as Recipe;
            User = userService.GetCurrentUser();

            // The uses are filled on the passed recipe first, so it shows complete while the
            // server copy loads.
            Recipe.UseTags = await GetUseTagsAsync(Recipe);
            // The null failure text makes a failed reload silent: the error is reported and the
            // passed recipe stays shown.
            await Run(async () => await SetRecipe(await recipeService.GetRecipeAsync(Recipe.Id)), null);
        }

        /// <summary>
        /// The edited recipe comes back from the wizard.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is Recipe recipe)
            {
                // The wizard passes back the saved recipe, whose uses are then rebuilt from their
                // ids.
                await SetRecipe(recipe);
            }
        }

        /// <summary>
        /// The uses are filled before the recipe shows, as the page draws them when Recipe changes.
        /// </summary>
        async Task SetRecipe(Recipe recipe)
        {
            recipe.UseTags = await GetUseTagsAsync(recipe);
            Recipe = recipe;
        }

        async Task<List<UseCategory>> GetUseTagsAsync(Recipe recipe)
        {
            var useTags = new List<UseCategory>();
            // Ids are looked up one at a time and unknown ones are skipped, so three ids with one
            // unknown give two uses. A null id list gives none.
            foreach (var id in recipe.UseCategoryIds ?? new List<Guid>())
            {
                var use = await useCategoryService.GetUseCategoryAsync(id);
                if (use != null)
                {
                    useTags.Add(use);
                }
            }
            return useTags;
        }

        void ShowEditor(string title, string text, Func<string, Task> save, string failure)
        {
            var popup = new EditorPopupView
            {
                HeaderTitle = title,
                Text = text,
                CancelCommand = new Command(() => Messenger.Instance.Publish(new HidePopupMessage(this)))
            };
            popup.SaveCommand = new Command<string>(async editorText =>
            {
                // The popup is hidden before the save runs, so a failure's alert shows with the
                // popup already gone.
                Messenger.Instance.Publish(new HidePopupMessage(this));
                await Run(() => save(editorText), failure);
            });
            Messenger.Instance.Publish(new ShowPopupMessage(this, null, popup));
        }

        /// <summary>
        /// Reports a failure and tells the user about it when there is a message to show.
        /// </summary>
        async Task<bool> Run(Func<Task> action, string failure)
        {
            try
            {
                await action();
                return true;
            }
            catch (Exception ex)
            {
                insightService.ReportError(ex);
                if (failure != null)
                {
                    UserDialogs.Instance.Alert(failure, "Error");
                }
                return false;
            }
        }
    }
}
