/*
 * OilType values: Oil is the zero default, followed by Blend and Supplement.
 */
namespace SolsaNo.Models
{
    public enum OilType
    {
        Oil,
        Blend,
        Supplement
    }
}
