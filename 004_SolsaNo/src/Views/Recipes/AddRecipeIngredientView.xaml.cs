/*
 * Wires the layout's add button to the owning recipe page model's ingredient command.
 */
using SolsaNo.PageModels.Recipes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRecipeIngredientView : StackLayout
    {
        public AddRecipeIngredientView()
        {
            InitializeComponent();

            // Looked up at tap time; any other binding context makes the tap a no-op.
            btnAddIngredient.Command = new Command(() => {
                (BindingContext as AddRecipeIngredientsViewModel)?.AddRecipePageModel.AddIngredientCommand.Execute(null);
            });
        }
    }
}
