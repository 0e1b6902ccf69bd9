/*
 * Reads the server's current time from the API, so RefreshService can stamp syncs with the server
 * clock instead of the device's.
 */
using System;
using System.Threading.Tasks;
using SolsaNo.SAL.Interfaces;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Services
{
    public class ServerTimeService : IServerTimeService
    {
        private readonly ITochiApi tochiApi;

        public ServerTimeService(ITochiApi tochiApi)
        {
            this.tochiApi = tochiApi;
        }

        public async Task<DateTimeOffset> GetServerTime()
        {
            return await tochiApi.GetServerTime();
        }
    }
}
