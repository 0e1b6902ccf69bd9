/*
 * Subscription lengths with explicit values; 3 is skipped, so OneYear is 4.
 */
namespace SolsaNo
{
    public enum SubscriptionDuration
    {
        None = 0,
        OneMonth = 1,
        ThreeMonths = 2,
        OneYear = 4,
        Monthly = 5,
        Yearly = 6
    }
}
