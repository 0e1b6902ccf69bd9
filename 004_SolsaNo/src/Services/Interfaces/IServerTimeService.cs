/*
 * Declares one async call yielding server time as DateTimeOffset.
 */
using System;
using System.Threading.Tasks;
using SolsaNo.Models;

namespace SolsaNo.Services.Interfaces
{
    public interface IServerTimeService
    {
        Task<DateTimeOffset> GetServerTime();
    }
}
