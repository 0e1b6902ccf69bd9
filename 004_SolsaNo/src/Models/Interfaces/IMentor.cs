/*
 * Read-only contract that exposes a single MentorName string.
 */
namespace SolsaNo.Models.Interfaces
{
    public interface IMentor
    {
        string MentorName { get; }
    }
}
