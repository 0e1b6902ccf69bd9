/*
 * Push delivery services: Apns, ApnsSandbox, Gcm and Wns, numbered 0 to 3 in order.
 */
namespace SolsaNo
{
    public enum PushProtocol
    {
        Apns,
        ApnsSandbox,
        Gcm,
        Wns
    }
}
