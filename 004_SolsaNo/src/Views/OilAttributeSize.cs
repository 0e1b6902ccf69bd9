/*
 * Offers two size options, Normal and Small.
 */
namespace SolsaNo.Views
{
    public enum OilAttributeSize
    {
        Normal,
        Small
    }
}
