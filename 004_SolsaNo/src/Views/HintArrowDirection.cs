/*
 * Lists four corner placements for a hint arrow: top or bottom, each paired with left or right.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    public enum HintArrowDirection
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
