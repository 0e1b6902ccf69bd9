/*
 * Two-value choice placing an image on the left or right.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    public enum ImagePosition
    {
        Left,
        Right
    }
}
