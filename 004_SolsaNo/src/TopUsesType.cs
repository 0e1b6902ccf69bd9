/*
 * Three categories, with Others as the default value 0, then Primary and Secondary.
 */
namespace SolsaNo
{
    public enum TopUsesType
    {
        Others,
        Primary,
        Secondary
    }
}
