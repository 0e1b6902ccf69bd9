/*
 * Declares calls to add and remove a user's device registration token; userId fills the path
 * segment and also appears in the query template.
 */
using RestLess;
using System;
using System.Threading.Tasks;
using JalneRo.Dtos;
using BelriviaResourceServer.Dtos;

namespace BravoTix.Client.Apis
{
    public interface IRealTimeApi
    {
        [Post("/api/users/{userId}/DeviceTokens{?userId,token,platform,appId}")]
        Task AddRegistrationToken(Guid userId, string token, DevicePlatform platform, Guid appId);

        [Delete("/api/users/{userId}/DeviceTokens{?userId,token}")]
        Task RemoveRegistrationToken(Guid userId, string token);
    }
}
