/*
 * Shows a recipe and rebuilds its toolbar from the page model each time the binding context
 * changes.
 */
using System.Windows.Input;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Views;
using Xamarin.Forms;

namespace SolsaNo.Pages.Recipes
{
    /// <summary>
    /// One recipe. Everyone can report it, its author edit or delete it, and an admin hide it.
    /// </summary>
    public class RecipeDetailPage : SolsaNo.Pages.Base.ContentPage
    {
        public RecipeDetailPage()
        {
            Title = "Recipe";
            Content = new RecipeDetailView();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The toolbar is cleared first, so a new context never keeps the previous one's items.
            // Any other context type leaves the toolbar empty.
            ToolbarItems.Clear();
            if (!(BindingContext is RecipeDetailPageModel vm)) return;

            AddToolbarItem("Report", vm.ReportCommand);
            if (vm.Recipe.AuthorId == vm.User.Id)
            {
                AddToolbarItem("Edit", vm.EditCommand);
                AddToolbarItem("Delete", vm.DeleteCommand);
            }
            // This is checked apart from authorship, so an admin who wrote the recipe gets Report,
            // Edit, Delete and Hide, in that order.
            if (vm.User.IsAdmin)
            {
                AddToolbarItem("Hide", vm.HideCommand);
            }
        }

        void AddToolbarItem(string text, ICommand command)
        {
            ToolbarItems.Add(new ToolbarItem { Text = text, AutomationId = "tbi" + text, Command = command });
        }
    }
}
