/*
 * Platform identifier with fixed values: iOS is 0 and Android is 1.
 */
namespace SolsaNo
{
    public enum Platform
    {
        iOS = 0,
        Android = 1
    }
}
