/*
 * Two outcomes for a paywall message: Cancel, which is the zero default, or Upgrade.
 */
namespace SolsaNo.Messages
{
    public enum PaywallMessageAction
    {
        Cancel,
        Upgrade
    }
}
