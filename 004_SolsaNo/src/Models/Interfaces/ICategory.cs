/*
 * Category contract that exposes only a read-only Name string.
 */
namespace SolsaNo.Models.Interfaces
{
    public interface ICategory
    {
        string Name { get; }
    }
}
