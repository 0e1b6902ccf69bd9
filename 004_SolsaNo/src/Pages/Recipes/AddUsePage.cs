/*
 * A selection page titled for adding a use.
 */
using SolsaNo.Pages.Base;

namespace SolsaNo.Pages.Recipes
{
    class AddUsePage : BaseSelectionPage
    {
        public AddUsePage()
        {
            Title = "Add Use";
        }
    }
}
