using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.DAL;
using SolsaNo.Models;
using SolsaNo.Models.Interfaces;
using SolsaNo.Services.DownloadServices.Interface;

namespace SolsaNo.Services.DownloadServices
{
    /// <summary>
    /// Takes the list of T a download carries: deleted records leave the DAL, the others are added or replaced,
    /// then the stored data is announced. A list the download left out (null) changes nothing.
    /// </summary>
    public abstract class BaseDownloadDataService<T> : IDownloadDataService where T : IDatabaseModel, new()
    {
        protected readonly IBaseDAL<T> dal;

        protected BaseDownloadDataService(IBaseDAL<T> dal)
        {
            this.dal = dal;
        }

        public virtual bool IsMatch(Type type, string name)
        {
            return type == typeof(IEnumerable<T>);
        }

        public async Task<bool> DownloadAsync(object data = null, DateTimeOffset? dateTime = null)
        {
            var items = Convert(data)?.ToList();
            if (items == null)
                return true;

            foreach (var item in items.Where(IsDeleted))
            {
                await dal.DeleteAsync(item);
            }

            await dal.AddOrUpdateAllAsync(items.Where(x => !IsDeleted(x)).ToList());
            await PublishAsync();

            return true;
        }

        protected virtual IEnumerable<T> Convert(object data)
        {
            return data as IEnumerable<T>;
        }

        protected virtual bool IsDeleted(T item)
        {
            return (item as DatabaseModel)?.IsDeleted == true;
        }

        protected virtual Task PublishAsync()
        {
            return Task.CompletedTask;
        }
    }
}
