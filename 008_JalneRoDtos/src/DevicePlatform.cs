/*
 * Lists four device platforms; with no explicit values they number from zero, Android first.
 */
namespace JalneRo.Dtos
{
    public enum DevicePlatform
    {
        Android,
        iOS,
        Web,
        UWP
    }
}
