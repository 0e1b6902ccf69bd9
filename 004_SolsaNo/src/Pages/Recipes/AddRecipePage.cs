/*
 * Shows one recipe-wizard step at a time as the page content and switches whenever the page
 * model's Position changes. Back and Next bind to the page model's commands, while Save publishes
 * a terms-of-use confirmation message.
 */
using System.Collections.Generic;
using SolsaNo.Messages;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Services;
using SolsaNo.Views;
using Xamarin.Forms;

namespace SolsaNo.Pages.Recipes
{
    /// <summary>
    /// Shows the wizard's current step with the view AddRecipeTemplateSelector picks for it. Save asks
    /// for the terms-of-use confirmation first.
    /// </summary>
    public class AddRecipePage : SolsaNo.Pages.Base.ContentPage
    {
        readonly AddRecipeTemplateSelector selector = new AddRecipeTemplateSelector();
        /// <summary>
        /// Keyed by step object, so each step's view is built once and reused. Going from step 1
        /// back to step 0 shows the same view instance, with its state.
        /// </summary>
        readonly Dictionary<object, View> views = new Dictionary<object, View>();

        public override bool ShowMentor => false;

        public AddRecipePage()
        {
            SetBinding(TitleProperty, new Binding("PageTitle"));

            var back = new ToolbarItem { Text = "Back", AutomationId = "tbiBack" };
            back.SetBinding(MenuItem.CommandProperty, "BackCommand");
            var next = new ToolbarItem { Text = "Next", AutomationId = "tbiNext" };
            next.SetBinding(MenuItem.CommandProperty, "NextCommand");
            var save = new ToolbarItem { Text = "Save", AutomationId = "tbiSave" };
            save.Clicked += (sender, e) => Messenger.Instance.Publish(new SaveRecipeMessage(this, SaveRecipeMessage.SaveRecipeConfirmation.TERMSOFUSE));
            ToolbarItems.Add(back);
            ToolbarItems.Add(next);
            ToolbarItems.Add(save);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is AddRecipePageModel vm)
            {
                vm.PropertyChanged += (sender, e) =>
                {
                    // Only a Position change swaps the content; other changes are left to the step
                    // views' own bindings.
                    if (e.PropertyName == nameof(vm.Position))
                        ShowStep(vm);
                };
                ShowStep(vm);
            }
        }

        void ShowStep(AddRecipePageModel vm)
        {
            // Position must be a valid index into AvailableRecipeViews.
            var step = vm.AvailableRecipeViews[vm.Position];
            if (!views.TryGetValue(step, out var view))
            {
                views[step] = view = (View)selector.SelectTemplate(step, this).CreateContent();
                // A new view binds to its step object, not to the page model.
                view.BindingContext = step;
            }
            Content = view;
        }
    }
}
