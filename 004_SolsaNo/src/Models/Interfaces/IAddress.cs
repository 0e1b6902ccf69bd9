/*
 * Read-only address contract of six strings, from two address lines through Country.
 */
namespace SolsaNo.Models.Interfaces
{
    public interface IAddress
    {
        string Address1 { get; }
        string Address2 { get; }
        string City { get; }
        string State { get; }
        string Zip { get; }
        string Country { get; }
    }
}
