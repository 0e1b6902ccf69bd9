/*
 * Carries display settings from the label to the string formatter.
 */
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class LabelParametersDto
    {
        public Color HighlightColor { get; set; }
    }
}
