/*
 * Three feature tiers, with Free as the default value 0.
 */
namespace SolsaNo
{
    public enum FeatureLevel
    {
        Free,
        Premium,
        Provider
    }
}
