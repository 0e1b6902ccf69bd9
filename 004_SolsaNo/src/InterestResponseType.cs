/*
 * Whether an interest answer is a yes/no value or free text.
 */
namespace SolsaNo
{
    public enum InterestResponseType
    {
        Bool,
        Text
    }
}
