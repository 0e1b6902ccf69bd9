/*
 * Receives the User part of a download, matched on type alone, and passes it to the user service
 * before broadcasting UserRefreshedMessage.
 */
using System;
using System.Threading.Tasks;
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Services.DownloadServices.Interface;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services.DownloadServices
{
    /// <summary>
    /// Stores the downloaded user as the current one, keeping its HasLoggedIn flag.
    /// </summary>
    public class UserDownloadService : IDownloadDataService
    {
        private readonly IUserService userService;

        public UserDownloadService(IUserService userService)
        {
            this.userService = userService;
        }

        public bool IsMatch(Type type, string name)
        {
            return type == typeof(User);
        }

        public Task<bool> DownloadAsync(object data = null, DateTimeOffset? dateTime = null)
        {
            if (data is User user)
            {
                // The flag only ever turns on. A downloaded false with a stored true becomes true;
                // a missing or false stored user leaves the downloaded value as it is.
                user.HasLoggedIn = user.HasLoggedIn || userService.GetCurrentUser()?.HasLoggedIn == true;
                userService.SetCurrentUser(user);
                Messenger.Instance.Publish(new UserRefreshedMessage(this, user));
            }

            // Data that is not a User is skipped, yet the result is still true.
            return Task.FromResult(true);
        }
    }
}
