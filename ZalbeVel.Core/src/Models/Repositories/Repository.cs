/*
 * Generic base for SQLite-backed repositories. Each instance resolves the database service from
 * the MvvmCross container and reads T's table name from the SQLite-net mapping. CRUD calls are
 * forwarded to the async connection that the service supplies. SaveAsync chooses between insert
 * and update from the entity's Id, and a one-slot semaphore lets only one save per repository
 * instance run at a time. Subclasses build their own queries on getConnection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.Services.ConnectionManager;
using MvvmCross;
using SQLite;

namespace ZalbeVel.Core.Models.Repositories
{
    /// <summary>
    /// T must derive from the Id-bearing Entity and have a parameterless constructor so SQLite-net
    /// can create rows when it reads them.
    /// </summary>
    public class Repository<T> where T : Entity, new()

    {
        /// <summary>
        /// The name comes from T's Table attribute when there is one, otherwise from the class
        /// name; SettingsEntity maps to Settings. It is used only to build the raw DELETE
        /// statement.
        /// </summary>
        readonly string tableName;
        protected IDatabaseService databaseService;

        public Repository() 
        {
            // IDatabaseService must already be registered in the container before any repository
            // is constructed, or this resolve fails.
            databaseService = Mvx.IoCProvider.Resolve<IDatabaseService>();

            TableMapping mapping = new TableMapping(typeof(T));
            tableName = mapping.TableName;
        }

        /// <summary>
        /// Each instance has its own semaphore, so saves are serialized within one repository but
        /// not across separate instances.
        /// </summary>
        readonly SemaphoreSlim saveLocker = new SemaphoreSlim(1);

        //--------------------------------------------------
        // Init
        //--------------------------------------------------
        #region CRUD (to override if needed)
        public void Initialize() {getConnection().CreateTableAsync<T>().Wait();}


        // Delete
        public virtual Task<int> DeleteAsync(T element) {return getConnection().DeleteAsync(element);}

        /// <summary>
        /// Deletes every row in a single SQL statement and returns the number of rows affected.
        /// </summary>
        public virtual Task<int> DeleteAllAsync() { return getConnection().ExecuteAsync("DELETE FROM " + tableName); }


        // Gets
        public virtual Task<List<T>> GetAllAsync() {return getConnection().Table<T>().ToListAsync();}

        /// <summary>
        /// Returns null when the table is empty.
        /// </summary>
        public virtual Task<T> GetFirstAsync() { return getConnection().Table<T>().FirstOrDefaultAsync(); }

        /// <summary>
        /// Looks up a row by primary key; SQLite-net's Get throws when no row has that id, unlike
        /// the FirstOrDefault call above.
        /// </summary>
        public virtual Task<T> GetAsync(int id) {return getConnection().GetAsync<T>(id);}


        // Save
        public virtual async Task SaveAsync(T element)
        {
            await saveLocker.WaitAsync();

            try
            {
                // Id 0 means the row has never been stored. SQLite-net writes the new
                // auto-increment id back into the element after an insert. So a new SettingsEntity
                // is inserted and gets Id 1, and saving the same object again takes the update
                // branch.
                if (element.Id != 0)
                {
                    Console.WriteLine("DB UPDATE " + element.Id + ": " + (element as SettingsEntity)?.CodePostal);
                    await UpdateAsync(element);
                }
                else
                {
                    Console.WriteLine("DB INSERT " + element.Id + (element as SettingsEntity)?.CodePostal);
                    await InsertAsync(element);
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The lock is released in finally so a save that fails still frees it for later
                // saves.
                saveLocker.Release();
            }
        }

        public virtual Task<int> InsertAsync(T element) { return getConnection().InsertAsync(element); }

        public virtual Task<int> UpdateAsync(T element) { return getConnection().UpdateAsync(element); }

        #endregion

        #region Connection

        /// <summary>
        /// The connection is fetched from the service on every call; the repository keeps no
        /// connection of its own.
        /// </summary>
        protected SQLiteAsyncConnection getConnection()
        {
            return databaseService.GetAsyncConnection();
        }
        #endregion

    }
}
