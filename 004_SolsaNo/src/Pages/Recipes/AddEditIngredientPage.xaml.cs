/*
 * Form for adding or editing an ingredient, with the mentor turned off; clicking Save first hides
 * the keyboard when a keyboard service is registered, then runs the bound page model's save
 * command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolsaNo.PageModels.Recipes;
using SolsaNo.Pages.Base;
using SolsaNo.Services.Interfaces;
using FreshTinyIoC;
using FreshMvvm;
using System;

namespace SolsaNo.Pages.Recipes
{
    public partial class AddEditIngredientPage : SolsaNo.Pages.Base.ContentPage
    {
        public override bool ShowMentor
        {
            get
            {
                return false;
            }
        }

        public AddEditIngredientPage()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, which creates tbiSave from the XAML.
            tbiSave.Clicked += TbiSave_Clicked;
        }

        private void TbiSave_Clicked(object sender, EventArgs e)
        {
            // The keyboard is hidden only when a keyboard service is registered; otherwise the
            // save still runs.
            if (FreshTinyIoCContainer.Current.CanResolve<IKeyboardService>())
            {
                FreshIOC.Container.Resolve<IKeyboardService>().HideKeyboard();
            }

            (BindingContext as AddEditIngredientPageModel)?.SaveCommand.Execute(null);
        }
    }
}
