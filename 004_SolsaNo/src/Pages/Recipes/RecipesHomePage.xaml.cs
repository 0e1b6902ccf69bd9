/*
 * Loads the recipe list layout, passes toolbar search text to the page model and shows a one-time
 * add-recipe hint.
 */
using FreshMvvm;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Services.Interfaces;
using SolsaNo.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Pages.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipesHomePage : SolsaNo.Pages.Base.ContentPage
    {
        public RecipesHomePage()
        {
            InitializeComponent();

            // When the context is not a RecipesHomePageModel, the search text is dropped.
            OnSearchTextChanged = text => (BindingContext as RecipesHomePageModel)?.SearchTextChanged(text);

            var settings = FreshIOC.Container.Resolve<ILocalSettings>();
            if (!settings.AddRecipeHintClosed)
            {
                // The hint goes first in the header. Closing it saves a flag, so later builds of
                // this page skip it.
                header.Children.Insert(0, new HintBox(HintArrowDirection.TopRight, "Tap Add Recipe to share your own recipe.")
                {
                    HorizontalOptions = LayoutOptions.End,
                    HintClosedAction = () => settings.AddRecipeHintClosed = true
                });
            }
        }
    }
}
