/*
 * A stack of tab views. Both update calls toggle the tab at the given index. Calling them for the
 * old index and then the new one hides one tab and shows the other.
 */
using System;

using Xamarin.Forms;

namespace SolsaNo.Views.Tab
{
    public class Tabs : StackLayout, IChildGroup
    {
        public Tabs()
        {
            Margin = 20;
        }

        public void UpdateDefaultUI(int childIndex)
        {
            CheckIndexParam(childIndex);
            (Children[childIndex] as ITab)?.UpdateUI();
        }

        public void UpdateSelectedUI(int childIndex)
        {
            // Selecting and deselecting do the same thing, because a toggle serves both.
            UpdateDefaultUI(childIndex);
        }

        void CheckIndexParam(int childIndex)
        {
            if (childIndex >= Children.Count)
            {
                throw new ArgumentOutOfRangeException("Index is > than Children.");
            }
        }
    }
}
