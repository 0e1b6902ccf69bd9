/*
 * Sets up an EditorPopupView for the recipe's author testimonial: Save is hidden, Cancel becomes a
 * primary-coloured Done button, and the popup's text and cancel command bind to the binding
 * context.
 */
using Xamarin.Forms;

using SolsaNo.ViewModels;

namespace SolsaNo.Views.Recipes
{
    public class AddRecipeTestimonialPopupView : EditorPopupView
    {
        public AddRecipeTestimonialPopupView()
          : base()
        {
            this.HeaderTitle = "Author Testimonial";
            this.SaveButton.IsVisible = false;
            this.CancelButton.Text = "Done";
            this.CancelButton.BackgroundColor = (Color)Application.Current.Resources["PrimaryColor"];
            // TwoWay sends changes to Text back into Recipe.AuthorTestimonial on the binding
            // context.
            this.SetBinding(EditorPopupView.TextProperty, new Binding("Recipe.AuthorTestimonial", BindingMode.TwoWay));
            this.SetBinding(EditorPopupView.CancelCommandProperty, new Binding("CancelCommand"));
        }
    }
}
