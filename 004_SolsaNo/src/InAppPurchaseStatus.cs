/*
 * Result of an in-app purchase; Success is the default value 0.
 */
namespace SolsaNo
{
    public enum InAppPurchaseStatus
    {
        Success,
        Fail
    }
}
