/*
 * Two item kinds: Product (0) and Subscription (1).
 */
namespace SolsaNo
{
    public enum ItemType
    {
        Product,
        Subscription
    }
}
