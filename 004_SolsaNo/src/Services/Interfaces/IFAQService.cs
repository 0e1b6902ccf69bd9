/*
 * Asynchronously returns the FAQ entries as a list.
 */
using SolsaNo.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaNo.Services.Interfaces
{
    public interface IFAQService
    {
        Task<List<FAQ>> GetFAQs();
    }
}
