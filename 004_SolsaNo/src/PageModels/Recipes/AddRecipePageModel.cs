/*
 * Drives the add-or-edit recipe wizard. Init picks the recipe (given, draft or new), builds the
 * step list indexed by Position, and mirrors the recipe's uses and ingredients into bound
 * collections that are rebuilt on every change. Ingredient edits go out to
 * AddEditIngredientPageModel and come back through ReverseInit, matched by the editedIngredient
 * reference. Saving starts from a SaveRecipeMessage sent by this page, and an unsaved new recipe
 * is written to settings as a draft whenever the view disappears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.Helpers;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using SolsaNo.PageModels.Interfaces;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Recipes
{
    /// <summary>
    /// The recipe wizard: general (title, source, uses), ingredients, instructions and testimonial,
    /// then a preview. A new recipe is kept as a draft until it is saved.
    /// </summary>
    public class AddRecipePageModel : BasePageModel, IRecipeDetailPageModel
    {
        /// <summary>
        /// Position indexes this array, so it needs one title per entry of AvailableRecipeViews;
        /// both have four.
        /// </summary>
        static readonly string[] stepTitles = { "General", "Ingredients", "Instructions", "Preview" };

        readonly IUserService userService;
        readonly IRecipeService recipeService;
        readonly IUseCategoryService useCategoryService;
        readonly ILocalSettings settings;
        readonly IInsightService insightService;
        /// <summary>
        /// The recipe's own ingredient that the open ingredient page is editing a copy of, or null
        /// when a new one is being added. ReverseInit uses it to choose between replacing and
        /// adding.
        /// </summary>
        RecipeIngredient editedIngredient;
        bool saved;

        public AddRecipePageModel(IUserService userService, IRecipeService recipeService, IUseCategoryService useCategoryService,
            ILocalSettings settings, IInsightService insightService)
        {
            this.userService = userService;
            this.recipeService = recipeService;
            this.useCategoryService = useCategoryService;
            this.settings = settings;
            this.insightService = insightService;
        }

        public Recipe Recipe { get; set; }

        public User User { get; set; }

        /// <summary>
        /// The wizard's steps; the last one, this page model, shows the preview.
        /// </summary>
        public List<object> AvailableRecipeViews { get; set; }

        public int Position { get; set; }

        public string PageTitle => stepTitles[Position];

        public ObservableCollection<CellHolder<UseCategory>> UseTags { get; set; }

        public ObservableCollection<IngredientListItem> Ingredients { get; set; }

        /// <summary>
        /// Clamped at the last step, so Next on the preview stays there: from 3 with four steps,
        /// Min(4, 3) is 3.
        /// </summary>
        public ICommand NextCommand => new Command(() => Position = Math.Min(Position + 1, AvailableRecipeViews.Count - 1));

        public ICommand BackCommand => new Command(async () =>
        {
            if (Position > 0)
                Position--;
            else
                await CoreMethods.PopPageModel();
        });

        public ICommand ShowEditTagsCommand => new Command(async () =>
        {
            // Offers only the uses not yet on the recipe, so a use can't be added twice.
            var uses = (await useCategoryService.GetAllTagsAsync()).Where(x => !Recipe.UseCategoryIds.Contains(x.Id)).ToList();
            await CoreMethods.PushPageModel<AddUsePageModel>(new SelectionRequest<UseCategory>(uses, use =>
            {
                SetUses(Recipe.UseTags.Append(use));
                return true;
            }));
        });

        public ICommand AddIngredientCommand => new Command(async () =>
        {
            editedIngredient = null;
            await CoreMethods.PushPageModel<AddEditIngredientPageModel>(new RecipeIngredient());
        });

        /// <summary>
        /// The ingredient page edits a copy, so Cancel leaves the ingredient as it was.
        /// </summary>
        public ICommand IngredientListItemClickCommand => new Command<IngredientListItem>(async item =>
        {
            editedIngredient = item.Ingredient;
            await CoreMethods.PushPageModel<AddEditIngredientPageModel>(new RecipeIngredient
            {
                Quantity = item.Ingredient.Quantity,
                Unit = item.Ingredient.Unit,
                Name = item.Ingredient.Name,
                OilId = item.Ingredient.OilId
            });
        });

        /// <summary>
        /// Init data: the recipe to edit, or nothing for a new one (the draft, if one is kept).
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            // A given recipe wins over the stored draft, and a new empty recipe is used only when
            // neither exists.
            Recipe = initData as Recipe ?? settings.RecipeInProgress ?? new Recipe();
            User = userService.GetCurrentUser();

            // The three step models share this Recipe instance, so edits on any step reach the
            // preview and the save. The instructions step is also handed SaveDraft.
            AvailableRecipeViews = new List<object>
            {
                new AddRecipeGeneralViewModel(Recipe, this),
                new AddRecipeIngredientsViewModel(Recipe, this),
                new AddRecipeInstructionsViewModel(Recipe, this, SaveDraft),
                this
            };
            SetUses(Recipe.UseTags ?? new List<UseCategory>());
            ShowIngredients();

            Messenger.Instance.Subscribe<SaveRecipeMessage>(async message =>
            {
                if (message.Sender != CurrentPage) return;
                // Only the Terms-of-Use mode asks for agreement, and declining returns before
                // anything is saved.
                if (message.ActionMode == SaveRecipeMessage.SaveRecipeConfirmation.TERMSOFUSE
                    && !await UserDialogs.Instance.ConfirmAsync("Recipes you share are shown to every user. Please make sure yours follows the Terms of Use.", "Terms of Use", "Agree", "Cancel"))
                    return;

                Recipe.AuthorId = User.Id;
                try
                {
                    var savedRecipe = await recipeService.SaveAndUploadRecipeAsync(Recipe);
                    saved = true;
                    if (Recipe.Id == Guid.Empty)
                        settings.RecipeInProgress = null;
                    Messenger.Instance.Publish(new RecipeChangedMessage(this, savedRecipe));
                    // The saved recipe goes back to the page below;
                    // RecipeDetailPageModel.ReverseInit shows it when the wizard was opened from
                    // there.
                    await CoreMethods.PopPageModel(savedRecipe);
                }
                catch (Exception ex)
                {
                    // On failure the wizard stays open and saved stays false, so leaving still
                    // stores a new recipe as a draft.
                    insightService.ReportError(ex);
                    UserDialogs.Instance.Alert("Unable to save the recipe. Please try again later.", "Error");
                }
            });
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);

            // The draft is written again each time the view disappears, so it holds the latest
            // edits; SaveDraft skips saved or existing recipes.
            SaveDraft();
        }

        /// <summary>
        /// A saved ingredient comes back here; a new one joins the recipe.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            if (returnedData is RecipeIngredient ingredient)
            {
                if (Recipe.RecipeIngredients == null)
                {
                    Recipe.RecipeIngredients = new List<RecipeIngredient>();
                }

                // When the edited original is not found, index is -1 and the returned ingredient
                // is added instead.
                var index = Recipe.RecipeIngredients.IndexOf(editedIngredient);
                if (index >= 0)
                {
                    // The ingredient page edited a copy, so the copy takes the original's place at
                    // the same position.
                    Recipe.RecipeIngredients[index] = ingredient;
                }
                else if (!Recipe.RecipeIngredients.Contains(ingredient))
                {
                    Recipe.RecipeIngredients.Add(ingredient);
                }

                ShowIngredients();
            }
        }

        void SaveDraft()
        {
            // Only a new, unsaved recipe is kept as a draft; an existing recipe being edited is
            // never stored.
            if (!saved && Recipe.Id == Guid.Empty)
            {
                settings.RecipeInProgress = Recipe;
            }
        }

        /// <summary>
        /// A use is removed by unchecking its row.
        /// </summary>
        void SetUses(IEnumerable<UseCategory> uses)
        {
            Recipe.UseTags = uses.ToList();
            Recipe.UseCategoryIds = Recipe.UseTags.Select(x => x.Id).ToList();
            UseTags = new ObservableCollection<CellHolder<UseCategory>>(Recipe.UseTags.Select(use =>
            {
                // Rows start checked. Any PropertyChanged on a row, not just its check state,
                // drops that use and rebuilds every row.
                var holder = new CellHolder<UseCategory>(use, true);
                holder.PropertyChanged += (sender, e) => SetUses(Recipe.UseTags.Where(x => x != use));
                return holder;
            }));
        }

        /// <summary>
        /// A new list, so the preview shows the change.
        /// </summary>
        void ShowIngredients()
        {
            // Copying turns a null list into an empty one, so MoveIngredient always has a list to
            // change.
            Recipe.RecipeIngredients = new List<RecipeIngredient>(Recipe.RecipeIngredients ?? new List<RecipeIngredient>());
            Ingredients = new ObservableCollection<IngredientListItem>(Recipe.RecipeIngredients.Select(x => new IngredientListItem(x, MoveIngredient)));
        }

        void MoveIngredient(RecipeIngredient ingredient, MoveDirection direction)
        {
            var ingredients = Recipe.RecipeIngredients;
            var index = ingredients.IndexOf(ingredient);
            // The ingredient is taken out first. With Remove it stays out, and Up or Down inserts
            // it back one place over.
            ingredients.RemoveAt(index);
            if (direction == MoveDirection.Up)
                ingredients.Insert(Math.Max(index - 1, 0), ingredient);
            else if (direction == MoveDirection.Down)
                ingredients.Insert(Math.Min(index + 1, ingredients.Count), ingredient);

            ShowIngredients();
        }
    }
}
