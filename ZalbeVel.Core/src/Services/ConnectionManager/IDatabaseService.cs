/*
 * Declares one call that hands out an asynchronous SQLite connection.
 */
using SQLite;

namespace ZalbeVel.Core.Services.ConnectionManager
{
    public interface IDatabaseService
    {
        SQLiteAsyncConnection GetAsyncConnection();
    }
}
