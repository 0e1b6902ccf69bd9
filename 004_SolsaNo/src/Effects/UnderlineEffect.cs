/*
 * Attaches the platform effect registered as "SolsaNo.UnderlineEffect"; it has no settings.
 */
using Xamarin.Forms;

namespace SolsaNo.Effects
{
    public class UnderlineEffect : RoutingEffect
    {
        public UnderlineEffect() : base ($"SolsaNo.UnderlineEffect")
        {  
        }
    }
}
