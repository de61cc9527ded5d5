using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.Services.ConnectionManager;
using ZalbeVel.Droid;
using SQLite;
using Xamarin.Forms.Internals;

namespace ZalbeVel.Droid
{
    public class SQLiteService : ISQLiteService
    {
        /// <summary>
        /// GetPath builds the path from this name; databaseName is only checked for being blank.
        /// </summary>
        readonly string _sqliteFilename = "zalbevel.db";
        const string databaseName = "zalbevel";
        /// <summary>
        /// This is an instance field that is not reset between calls, so a later GetInfosDB that
        /// finds no settings row returns the postal code found earlier.
        /// </summary>
        string _codePostal = string.Empty;

        /// <summary>
        /// Created lazily by GetConnectionDB and shared by every caller until CreateDB clears it.
        /// </summary>
        private SQLiteAsyncConnection _connection;


        public DatabaseInfo GetInfosDB()
        {
            DatabaseInfo dbInfo = new DatabaseInfo();
            int version = -1;
            Trace("GetInfosDB begin");

            string stringPath = GetPath();
            Trace("GetInfosDB dbFilePath : " + stringPath);

            FileInfo info = new FileInfo(stringPath);
            Trace("GetInfosDB info : " + info);

            if (info.Exists || File.Exists(stringPath))
            {
                Trace("GetInfosDB db exist : " + info.Exists.ToString() + " || " + File.Exists(stringPath).ToString());

                var temporaryConnection = new SQLiteAsyncConnection(stringPath, storeDateTimeAsTicks: true);
                Trace("GetInfosDB get temporaryConnection done (" + temporaryConnection + ")");

                // .Result blocks the calling thread until the query finishes, and a failure
                // surfaces wrapped in an AggregateException.
                version = temporaryConnection.ExecuteScalarAsync<Int32>("PRAGMA user_version").Result;
                Trace("GetInfosDB get version found : " + version);

                Trace("GetInfosDB get settings");
                // Only CodePostal is selected, so the entity's other properties keep their default
                // values.
                List<SettingsEntity> settings = temporaryConnection.QueryAsync<SettingsEntity>("select CodePostal from Settings").Result;
                bool settingIsOK = settings != null && settings.Count > 0;
                Trace("GetInfosDB settings found ? " + settingIsOK.ToString());

                if (settingIsOK)
                {
                    _codePostal = settings.ElementAt(0).CodePostal;
                    Trace("GetInfosDB codePostal found : " + _codePostal);
                }

                // Closes the pooled connections, including the temporary one, so the file is not
                // left open.
                SQLiteAsyncConnection.ResetPool();
            }
            // Version stays -1 only when no file exists, e.g. a first run gives DbVersion -1 and
            // CodePostal empty, unless an earlier call already set it.
            if (version == -1)
            {
                Trace("GetInfosDB db not found");
            }

            dbInfo.DbVersion = version;
            dbInfo.CodePostal = _codePostal;
            return dbInfo;
        }

        public void DeleteDB()
        {

            string path = GetPath();
            // Deleting is skipped when there is no file, so calling this twice is harmless.
            if (File.Exists(path))
            {
                File.Delete(path);
                Trace("DeleteDB existing Db deleted");
            }
        }

        /// <summary>
        /// Overwrites the database file with the given stream, then returns the shared connection.
        /// A copy that fails deletes the partial file and rethrows, so no connection is returned.
        /// </summary>
        public SQLiteAsyncConnection CreateDB(Stream dbStream)
        {
            try
            {
                // The cached connection is dropped, and the pool's connections to the old file are
                // closed, so that GetConnectionDB opens a new one on the new file.
                _connection = null;
                SQLiteAsyncConnection.ResetPool();

                Trace("CreateDB dbPath exists creating binaryreader");
                // Disposing the reader also closes dbStream, so the caller must not use the stream
                // afterwards.
                var bin = new BinaryReader(dbStream);
                Trace("CreateDB binaryreader created ?" + (bin != null).ToString());
                using (bin)
                {
                    Trace("CreateDB create binarywriter");
                    string path = GetPath();
                    // FileMode.Create truncates an existing file or creates a new one.
                    using (var bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
                    {
                        Trace("CreateDB binaryreader created ? " + (bin != null).ToString() + ", using binaryreader");

                        byte[] buffer = new byte[2048];
                        int length = 0;
                        // Copies in chunks until Read returns 0, e.g. 5000 bytes go as 2048, 2048
                        // and 904.
                        while ((length = bin.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            bw.Write(buffer, 0, length);
                        }
                        bw.Flush();
                        bw.Close();
                    }
                    bin.Close();
                    Trace("CreateDB (create from binary) successfully");
                }
            }
            catch (Exception e)
            {
                Trace("CreateDB get an exception : " + e.Message);
                Trace("CreateDB get a stack : " + e.StackTrace);
                // The partial file is removed before the bare throw, which rethrows with the
                // original stack.
                DeleteDB();
                throw;
            }
            // Reached only after a complete copy, so it opens a fresh connection on the new file.
            return GetConnectionDB();
        }

        public SQLiteAsyncConnection GetConnectionDB()
        {
            Trace("GetConnectionDB init connection");
            if (_connection == null)
            {
                _connection = new SQLiteAsyncConnection(GetPath(), storeDateTimeAsTicks: true);
                Trace("GetConnectionDB connection initialized (" + _connection?.ToString() + ")");
            }
            else
            {
                Trace("GetConnectionDB connection already initialized");
            }
            return _connection;
        }


        private void Trace(string message)
        {
        }

        private string GetPath()
        {
            if (string.IsNullOrWhiteSpace(databaseName)) {
                Trace("GetPath Invalid database namedatabaseName");
                throw new ArgumentException("Invalid database name", "databaseName");
            }

            var personalDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Trace("Personnal Special Folder : " + Environment.SpecialFolder.ApplicationData.ToString());
            return Path.Combine(personalDir, _sqliteFilename);
        }

    }


}
