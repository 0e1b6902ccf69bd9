/*
 * Configures the shared editor popup as an editable view of a recipe's instructions, closed by a
 * single Done button.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace SolsaNo.Views.Recipes
{
    public class AddRecipeInstructionPopupView : EditorPopupView
    {
        public AddRecipeInstructionPopupView()
        {
            HeaderTitle = "Instructions";
            SaveButton.IsVisible = false;

            CancelButton.Text = "Done";
            CancelButton.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
            // Two-way, so edits flow straight into Recipe.Instructions with no separate save step.
            SetBinding(TextProperty, new Binding("Recipe.Instructions", BindingMode.TwoWay));
            SetBinding(CancelCommandProperty, new Binding("CancelCommand", BindingMode.Default));
        }
    }
}
