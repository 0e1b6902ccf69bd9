/*
 * Source of a subscription, numbered from None 0 to Stripe 3.
 */
namespace SolsaNo
{
    public enum SubscriptionProvider
    {
        None = 0,
        Apple = 1,
        Google = 2,
        Stripe = 3
    }
}
