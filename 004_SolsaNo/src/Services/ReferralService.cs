/*
 * Fetches the current user's referral credit count from the API, combining the API client with the
 * user service's current id.
 */
using System.Threading.Tasks;
using SolsaNo.Models;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    public class ReferralService : IReferralService
    {
        private readonly ITochiApi tochiApi;
        private readonly IUserService userService;

        public ReferralService(ITochiApi tochiApi, IUserService userService)
        {
            this.tochiApi = tochiApi;
            this.userService = userService;
        }

        /// <summary>
        /// The current user's credits.
        /// </summary>
        public async Task<ReferralCreditsCountDto> GetReferralCredits()
        {
            // Sends whatever id the user service reports; with UserService, that is Guid.Empty
            // when no user is stored.
            return await tochiApi.GetReferralCredits(userService.GetCurrentUserId());
        }
    }
}
