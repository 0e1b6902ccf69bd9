/*
 * Exposes a contact's picture as a read-only byte array.
 */
namespace SolsaNo.Models.Interfaces
{
    public interface ILocalContact
    {
        byte[] PictureStream { get; }
    }
}
