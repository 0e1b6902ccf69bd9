/*
 * Header contract: recolor its UI with a Color and raise Clicked using Button's handler type.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
	public interface IHeader
	{
		void UpdateUI(Color color);
		event Button.ClickedEventHandler Clicked;
	}
}
