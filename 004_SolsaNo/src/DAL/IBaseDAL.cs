/*
 * Declares the asynchronous CRUD contract for local stores of models that carry a Guid Id and a
 * parameterless constructor; the add methods report success as a bool.
 */
using SolsaNo.Models.Interfaces;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace SolsaNo.DAL
{
    public interface IBaseDAL<T> where T : IDatabaseModel, new()
    {
        Task<bool> AddAsync(T item);
        Task<bool> AddOrUpdateAsync(T item);
        Task<bool> AddOrUpdateAllAsync(List<T> items);
        Task<List<T>> GetAllAsync();
        Task<T> GetAsync(Guid Id);
        Task UpdateAsync(T item);
        Task DeleteAsync(T item);
        Task DeleteAllAsync();
    }
}
