using Xamarin.Forms;

namespace SolsaNo.Effects
{
    /// <summary>
    /// Applies the platform effect registered as "SolsaNo.AutoCompleteKeyboardEffect".
    /// </summary>
    public class AutoCompleteKeyboardEffect : RoutingEffect
    {
        /// <summary>
        /// The value 10 converts to a uniform Thickness of 10 on all four sides.
        /// </summary>
        public Thickness Padding { get; set; } = 10;

        /// <summary>
        /// The id must equal the resolution group plus the exported effect name, or the effect
        /// silently does nothing.
        /// </summary>
        public AutoCompleteKeyboardEffect() : base ($"SolsaNo.AutoCompleteKeyboardEffect")
        {
        }
    }
}
