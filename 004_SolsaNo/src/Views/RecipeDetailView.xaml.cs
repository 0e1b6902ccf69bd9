/*
 * Keeps a recipe detail view's use-tag labels in step with its page model, and shows a one-time
 * share hint to a user who has not logged in. On each binding-context change it rebuilds the
 * labels from Recipe.UseTags. It also subscribes so that a new Recipe, or a UseTags change on the
 * recipe, rebuilds them again. When the context is the concrete RecipeDetailPageModel, it wires
 * the oils list tap to ShowOilsCommand and tries the hint now and on each User change. Any
 * exception during this setup is reported to the insight service rather than thrown.
 */
using FreshMvvm;
using SolsaNo.Models;
using SolsaNo.PageModels.Interfaces;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Threading.Tasks;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeDetailView : ContentView
    {
        /// <summary>
        /// Set once a hint is built and never cleared, so each view builds at most one hint.
        /// </summary>
        HintBox hintBox;


        public RecipeDetailView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            try {

                base.OnBindingContextChanged();

                if(BindingContext is IRecipeDetailPageModel vm) {

                    this.SetUseLabels();

                    // One shared handler, so the first recipe and any recipe that replaces it
                    // rebuild the labels the same way.
                    System.ComponentModel.PropertyChangedEventHandler useTagsChanged = (sender, arg) => {
                        if (arg.PropertyName == "UseTags")
                        {
                            SetUseLabels();
                        }
                    };

                    // A recipe set later, or in place of this one, has its UseTags followed too.
                    vm.PropertyChanged += (sender, e) => {
                        if(e.PropertyName == "Recipe") {
                            SetUseLabels();
                            if (vm.Recipe is System.ComponentModel.INotifyPropertyChanged newRecipe)
                                newRecipe.PropertyChanged += useTagsChanged;
                        }
                    };

                    if (vm.Recipe is System.ComponentModel.INotifyPropertyChanged recipe)
                        recipe.PropertyChanged += useTagsChanged;
                }

                // Only the concrete page model exposes ShowOilsCommand and User, so other
                // IRecipeDetailPageModel implementations skip this part.
                if(BindingContext is RecipeDetailPageModel recipeDetailVm) {

                    this.rilv.TappedCommand = recipeDetailVm.ShowOilsCommand;

                    recipeDetailVm.PropertyChanged += (sender, e) => {
                        if(e.PropertyName == "User") {
                            ShowShareBubble(recipeDetailVm.User);
                        }
                    };

                    ShowShareBubble(recipeDetailVm.User);
                }

            } catch (Exception ex) {
                FreshMvvm.FreshIOC.Container.Resolve<IInsightService>().ReportError(ex);
            }
        }


        void ShowShareBubble(User user) {

            // One hint per view: a second call, as from a User change, leaves the first.
            if (user == null || user.HasLoggedIn || hintBox != null)
                return;

            var settings = FreshMvvm.FreshIOC.Container.Resolve<ILocalSettings>();

            hintBox = new HintBox(HintArrowDirection.TopLeft, "Share this recipe via text/email to \neasily answer new oil user questions.") { Opacity = 0 };

            // Closing the hint records that in local settings, so later views skip the fade-in
            // below.
            hintBox.HintClosedAction = () => {
                settings.ShareRecipeHintClosed = true;
            };

            hintBox.HorizontalOptions = LayoutOptions.Start;
            hintBox.VerticalOptions = LayoutOptions.Start;

            // hintBox is already assigned even when the hint was closed before, so later calls for
            // this view return early.
            if (!settings.ShareRecipeHintClosed) {
                Task.Run(async () => {
                    await Task.Delay(1000);

                    // Spanning every row lets the hint's margin place it anywhere in the grid.
                    Grid.SetRowSpan(hintBox, this.grid.RowDefinitions.Count);

                    //We need to get the relative position to the screen here because 
                    //we need these values and then convert them back to relative units in the
                    //view below.
                    double x = this.btnShare.X + (this.btnShare.Width / 2);
                    double y = this.btnShare.Y;

                    StackLayout stack = (StackLayout)this.btnShare.Parent;

                    // The button's X and Y are relative to its StackLayout, so adding the stack's
                    // offset gives grid coordinates.
                    x += stack.X;
                    y += stack.Y;

                    // For example, a button at X 10 with width 40 in a stack at X 100 gives x =
                    // 130, then 105 after this shift.
                    x -= 25;
                    y += 4;


                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => {

                        // The hint is placed and added on the main thread, then fades in from the
                        // Opacity 0 it was created with.
                        this.hintBox.Margin = new Thickness(x, y, 0, 0);
                        this.grid.Children.Add(hintBox);
                        
                        await this.hintBox.FadeTo(1);
                    });
                });
            }
        }

        void SetUseLabels() {

            // If the page model, recipe or tags are null, the current labels stay as they are
            // rather than being cleared.
            var useTags = (this.BindingContext as IRecipeDetailPageModel)?.Recipe?.UseTags;

            if (useTags != null) {
                this.wrapLayout.Children.Clear();

                foreach (var item in useTags) {
                    this.wrapLayout.Children.Add(new UseDetailLabel() { BindingContext = item });
                }
            }
        }
    }
}
