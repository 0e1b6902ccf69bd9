/*
 * Builds the selection layout in code, and each binding names a property on the page's binding
 * context.
 */
using Xamarin.Forms;

namespace SolsaNo.Pages.Base
{
    /// <summary>
    /// Pick-from-list page for a BaseSelectionPageModel: a filter box over the filtered items, a tap
    /// selects, Cancel closes.
    /// </summary>
    public class BaseSelectionPage : ContentPage
    {
        public BaseSelectionPage()
        {
            var filter = new Views.SearchBar { AutomationId = "sbFilter" };
            filter.SetBinding(SearchBar.TextProperty, "FilterText");

            var list = new Views.ListView
            {
                AutomationId = "lvItems",
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new TextCell();
                    // The cell binds to the item itself, so each row shows the item's ToString
                    // text.
                    cell.SetBinding(TextCell.TextProperty, ".");
                    return cell;
                })
            };
            list.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "FilteredItems");
            list.SetBinding(Views.ListView.ItemClickCommandProperty, "OnItemSelectedCommand");

            var cancel = new ToolbarItem { AutomationId = "tbiCancel", Text = "Cancel" };
            // The Cancel item sits in the app page's own toolbar list, which gets the page's
            // binding context whenever it changes; without that step this binding would find no
            // CancelCommand.
            cancel.SetBinding(MenuItem.CommandProperty, "CancelCommand");
            ToolbarItems.Add(cancel);

            Content = new StackLayout { Children = { filter, list } };
        }
    }
}
