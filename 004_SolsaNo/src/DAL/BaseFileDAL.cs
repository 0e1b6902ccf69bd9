using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FreshMvvm;
using Newtonsoft.Json;
using PCLStorage;
using SolsaNo.Models.Interfaces;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.DAL
{
    /// <summary>
    /// Keeps every record of T as one JSON array in local storage. Every change reads the whole
    /// file and writes it back.
    /// </summary>
    public class BaseFileDAL<T> : IBaseDAL<T> where T : IDatabaseModel, new()
    {
        private IFile _file;
        private readonly string _filePath;

        /// <summary>
        /// A single permit serialises file access, but only within this instance. Other instances
        /// have their own semaphore.
        /// </summary>
        private readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

        /// <summary>
        /// Held by each add, update and delete from its read to its write, so that changes made at
        /// the same time apply one after the other instead of the last write undoing the others.
        /// </summary>
        private readonly SemaphoreSlim changeSemaphore = new SemaphoreSlim(1);

        public BaseFileDAL()
        {
            // Each model type gets its own file, for example Contact is stored in
            // "Contact.filedb".
            _filePath = $"{typeof(T).Name}.filedb";
        }

        #region IO
        /// <summary>
        /// Null properties are left out of the JSON. Exceptions are caught and not rethrown; the
        /// result tells whether the file was written, and callers such as AddAsync return it.
        /// </summary>
        private async Task<bool> WriteAsync(object contents)
        {
            return await Task.Run(async () =>
            {
                await semaphoreSlim.WaitAsync().ConfigureAwait(false);
                try
                {
                    await CreateDatabaseIfNotExistAsync().ConfigureAwait(false);
                    await _file.WriteAllTextAsync(JsonConvert.SerializeObject(contents, Formatting.None, new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore}))
                        .ConfigureAwait(false);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    semaphoreSlim.Release();
                }
            });
        }

        /// <summary>
        /// A null item returns false. An Id that is already stored throws instead of being
        /// replaced. Like every change, it throws when the stored list can't be read, leaving the
        /// file as it is, and returns false when the write fails.
        /// </summary>
        public async Task<bool> AddAsync(T item)
        {
            if (item == null)
                return false;

            await changeSemaphore.WaitAsync();
            try
            {
                var items = JsonConvert.DeserializeObject<List<T>>(await ReadAsync());

                if (items.FirstOrDefault(x => item.Id == x.Id) != null)
                {
                    throw new Exception($"Item {typeof(T).Name} already in database.");
                }

                items.Add(item);
                return await WriteAsync(items);
            }
            finally
            {
                changeSemaphore.Release();
            }
        }

        /// <summary>
        /// Replaces any stored item with the same Id. The new item goes to the end of the list.
        /// </summary>
        public async Task<bool> AddOrUpdateAsync(T item)
        {
            if (item == null)
                return false;

            await changeSemaphore.WaitAsync();
            try
            {
                var items = JsonConvert.DeserializeObject<List<T>>(await ReadAsync());
                var existing = items.FirstOrDefault(x => item.Id == x.Id);
                if (existing != null) // Remove existing
                    items.Remove(existing);

                items.Add(item);
                return await WriteAsync(items);
            }
            finally
            {
                changeSemaphore.Release();
            }
        }

        /// <summary>
        /// Null or empty input returns false and writes nothing. Stored items whose Id appears in
        /// items are dropped, then every item is appended in order. Duplicate Ids within items are
        /// all kept.
        /// </summary>
        public async Task<bool> AddOrUpdateAllAsync(List<T> items)
        {
            if (items == null)
                return false;

            if (items.Count == 0)
                return false;

            await changeSemaphore.WaitAsync();
            try
            {
                var oldItems = JsonConvert.DeserializeObject<List<T>>(await ReadAsync());

                var itemIds = items.Select(x => x.Id).ToList();
                foreach(var itemToRemove in oldItems.Where(a => itemIds.Contains(a.Id)).ToList())
                {
                   oldItems.Remove(itemToRemove);
                }

                foreach(var item in items)
                {
                   oldItems.Add(item);
                }

                return await WriteAsync(oldItems);
            }
            finally
            {
                changeSemaphore.Release();
            }
        }

        /// <summary>
        /// Sets _file for later reads and writes. A new file starts as "[]" so that it deserialises
        /// to an empty list.
        /// </summary>
        public async Task CreateDatabaseIfNotExistAsync()
        {
            try 
            {
                IFolder rootFolder = PCLStorage.FileSystem.Current.LocalStorage;

                if (await rootFolder.CheckExistsAsync(_filePath) == ExistenceCheckResult.NotFound) 
                {
                    _file = await rootFolder.CreateFileAsync(_filePath, CreationCollisionOption.ReplaceExisting);
                    await _file.WriteAllTextAsync("[]");
                }
                else
                {
                    _file = await rootFolder.CreateFileAsync(_filePath, CreationCollisionOption.OpenIfExists);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the raw file text, starting from "[]", and throws when the read fails.
        /// </summary>
        private async Task<string> ReadAsync()
        {
            var json = "[]";

            if (!await Task.Run(async () =>
            {

                //When you call WaitAsync() it will check that is there any space available to process your request and it will allow access otherwise it will wait for another task to complete. 
                await semaphoreSlim.WaitAsync();
                try
                {
                    await CreateDatabaseIfNotExistAsync();

                    json = await _file.ReadAllTextAsync();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    semaphoreSlim.Release();
                }
            }))
            {
                throw new Exception("Unable to read file " + _filePath);
            }

            return json;

        }
        #endregion

        public virtual async Task<List<T>> GetAllAsync()
        {
            // The permit taken here is released in the finally block inside the Task.Run body.
            await semaphoreSlim.WaitAsync();

            return await Task.Run(async () =>
            {
                try
                {
                    await CreateDatabaseIfNotExistAsync().ConfigureAwait(false);

                    using (var stream = await _file.OpenAsync(PCLStorage.FileAccess.Read).ConfigureAwait(false))
                    using (var streamReader = new StreamReader(stream))
                    using (var jsonReader = new JsonTextReader(streamReader))
                    {
                        var serializer = new JsonSerializer();
                        return serializer.Deserialize<List<T>>(jsonReader);
                    }
                }
                catch (Exception ERR)
                {
                    // Any open or parse error is reported and yields an empty list. Changes read the
                    // file themselves, so none of them saves over it.
                    FreshIOC.Container.Resolve<IInsightService>().ReportError(ERR);
                    return new List<T>();
                }
                finally
                {
                    semaphoreSlim.Release();
                }
            });
        }

        /// <summary>
        /// Returns default(T) when no stored item has this id.
        /// </summary>
        public async Task<T> GetAsync(Guid id)
        {
            var items = await GetAllAsync();
            return items.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Adds the item when its Id is not stored yet.
        /// </summary>
        public async Task UpdateAsync(T item)
        {
            await AddOrUpdateAllAsync(new List<T> { item });
        }

        /// <summary>
        /// Matches by Id rather than by reference. Nothing is written when the item is absent.
        /// </summary>
        public async Task DeleteAsync(T item)
        {
            await changeSemaphore.WaitAsync();
            try
            {
                var items = JsonConvert.DeserializeObject<List<T>>(await ReadAsync());

                var toRemove = items.FirstOrDefault(x => x.Id == item.Id);
                if (toRemove == null)
                    return;

                items.Remove(toRemove);
                await WriteAsync(items);
            }
            finally
            {
                changeSemaphore.Release();
            }
        }

        public async Task DeleteAllAsync()
        {
            // Ensures _file is set before deleting. The next access recreates the file as "[]".
            await CreateDatabaseIfNotExistAsync();

            await Task.Run(async () =>
            {
            //When you call WaitAsync() it will check that is there any space available to process your request and it will allow access otherwise it will wait for another task to complete. 
            await semaphoreSlim.WaitAsync();

            try
            {
                if (_file != null)
                    await _file.DeleteAsync();

                return;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                semaphoreSlim.Release();
            }
            });
        }
    }
}
