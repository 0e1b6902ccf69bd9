/*
 * An internal contract, since it has no modifier, that switches a child, picked by index, between
 * selected and default appearance.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
	interface IChildGroup
	{
		void UpdateSelectedUI(int childIndex);
		void UpdateDefaultUI(int childIndex);
	}
}
