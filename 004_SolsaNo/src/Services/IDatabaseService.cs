/*
 * Single asynchronous operation that deletes the local database.
 */
using System.Threading.Tasks;

namespace SolsaNo.Services
{
    public interface IDatabaseService
    {
        Task DeleteDatabaseAsync();
    }
}
