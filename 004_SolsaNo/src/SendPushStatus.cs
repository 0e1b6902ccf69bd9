/*
 * Result of sending a push: Sent 0, Failed 1, TooSoon 2.
 */
namespace SolsaNo {
    public enum SendPushStatus {
        Sent = 0,
        Failed = 1,
        TooSoon = 2
    }
}
