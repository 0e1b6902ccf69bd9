/*
 * Runs a query the caller shapes: the callback refines an IQueryable of T, and the matching items
 * come back as a List.
 */
using SolsaNo.Models;
using SolsaNo.Models.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolsaNo.DAL.Interfaces
{
    public interface ISQLDAL<T> where T : IDatabaseModel, new()
    {
        Task<List<T>> GetAllAsync(System.Func<IQueryable<T>, IQueryable<T>> queryCallBack);
    }
}
