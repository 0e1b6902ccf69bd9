/*
 * Declares one endpoint that posts a user and returns the server's user.
 */
using RestLess;
using System.Threading.Tasks;
using BravoTix.Common.Models;

namespace BravoTix.Client.Apis
{
    public interface IUsersApi
    {
        [Post("/api/users")]
        Task<User> CreateOrUpdateUserAsync([Content] User user);
    }
}
