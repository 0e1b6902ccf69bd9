/*
 * Hides the navigation back button and, when a SlideShowPageModel becomes the binding context,
 * gives it a command that closes this page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Refit;


using SolsaNo.PageModels;

namespace SolsaNo.Pages
{
	public partial class SlideShowPage : ContentPage
	{
		

		public SlideShowPage()
		{
			InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);

		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			var viewModel = BindingContext as SlideShowPageModel;
            if (viewModel == null)
            {
                return;
            }
            // Assigned on each binding-context change, and only when the new context is a
            // SlideShowPageModel.
            viewModel.ClosePageCommand = new Command(async () => await Navigation.PopModalAsync());

		}

	}
}
