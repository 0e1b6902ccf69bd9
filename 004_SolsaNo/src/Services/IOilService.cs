/*
 * Oil lookups by Guid, as a full list or by filter string, all asynchronous.
 */
using SolsaNo.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.Services
{
    public interface IOilService
    {
        Task<Oil> GetOilAsync(Guid oilId);
        Task<List<Oil>> GetOilsAsync();
        Task<List<Oil>> GetFilteredOilsAsync(string filter);
    }
}
