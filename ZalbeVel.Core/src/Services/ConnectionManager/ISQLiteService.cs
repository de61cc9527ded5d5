/*
 * Declares calls to create, connect to, inspect and delete the database.
 */
using System.IO;
using SQLite;

namespace ZalbeVel.Core.Services.ConnectionManager
{
    public interface ISQLiteService
    {
        DatabaseInfo GetInfosDB();
        void DeleteDB();
        /// <summary>
        /// Builds the database from the given stream and returns its async connection.
        /// </summary>
        SQLiteAsyncConnection CreateDB(Stream dbStream);
        SQLiteAsyncConnection GetConnectionDB();
    }
}
