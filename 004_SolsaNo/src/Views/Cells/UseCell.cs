/*
 * List cell that shows a bound UseCategory's name in the TextColor resource colour, blank for
 * other contexts.
 */
using Xamarin.Forms;
using SolsaNo.Models;

namespace SolsaNo.Views.Cells
{
	class UseCell : TextCell
	{
		public UseCell()
		{
			TextColor = (Color)Application.Current.Resources["TextColor"];
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			Text = (BindingContext as UseCategory)?.Name;
		}
	}
}
