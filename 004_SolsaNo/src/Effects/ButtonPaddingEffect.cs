using Xamarin.Forms;

namespace SolsaNo.Effects
{
    /// <summary>
    /// Applies the platform effect registered as "SolsaNo.ButtonPaddingEffect".
    /// </summary>
    public class ButtonPaddingEffect : RoutingEffect
    {
        /// <summary>
        /// The value 10 converts to a uniform Thickness of 10 on every side.
        /// </summary>
        public Thickness Padding { get; set; } = 10;

        /// <summary>
        /// The id must match the platform registration exactly, or the effect is silently not
        /// applied.
        /// </summary>
        public ButtonPaddingEffect() : base ($"SolsaNo.ButtonPaddingEffect")
        {
        }
    }
}
