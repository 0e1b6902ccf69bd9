/*
 * Single-method contract asking a tab to update its UI.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
	public interface ITab
	{
		void UpdateUI();
	}
}
