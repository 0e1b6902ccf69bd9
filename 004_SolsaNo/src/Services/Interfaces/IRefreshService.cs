/*
 * Declares a refresh for a given user and an app-level refresh. Each takes optional callbacks.
 */
using System;
using System.Threading.Tasks;
using SolsaNo.Models;

namespace SolsaNo.Services.Interfaces
{
    public interface IRefreshService
    {
        /// <summary>
        /// All three callbacks default to null, so callers may pass none.
        /// </summary>
        Task RefreshDataAsync(User user, Action downloadStartedDelegate = null, Action downloadEndedDelegate = null, Action<bool> downloadSuccessDelegate = null);

        Task RefreshAppDataAsync(Action<bool> downloadSuccessDelegate = null);
    }
}
