/*
 * IsMatch picks a download handler by type and name; DownloadAsync accepts optional data and a
 * timestamp.
 */
using SolsaNo.DTO;
using System;
using System.Threading.Tasks;

namespace SolsaNo.Services.DownloadServices.Interface
{
    public interface IDownloadDataService
    {
        bool IsMatch(Type type, string name);
        Task<bool> DownloadAsync(object data = null, DateTimeOffset? dateTime = null);
    }
}
