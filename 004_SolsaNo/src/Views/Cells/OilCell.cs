/*
 * List cell that shows a bound Oil's name in the app's TextColor resource, and no text for any
 * other binding context.
 */
using Xamarin.Forms;
using SolsaNo.Models;

namespace SolsaNo.Views.Cells
{
	class OilCell : TextCell
	{
		public OilCell()
		{
			TextColor = (Color)Application.Current.Resources["TextColor"];
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

			Text = (BindingContext as Oil)?.Name;
        }
    }
}
