using System.IO;
using System.Reflection;
using SQLite;
using System.Runtime;
using System.Diagnostics;
using MvvmCross;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Models.EntitiesOld;



namespace ZalbeVel.Core.Services.ConnectionManager
{
    /// <summary>
    /// datahavler for db 
    /// </summary>
    public class DatabaseInfo
    {
        public int DbVersion = -1;
        public string CodePostal = string.Empty;
        public DatabaseInfo()
        {

        }
    }

    /// <summary>
    /// database namespace for database management, technical namespace for data merge, connection, request etc...
    /// </summary>
    public class DatabaseService : BaseService, IDatabaseService
    {
        /// <summary>
        /// Whenever this differs from the version stored on the device, the device database is
        /// deleted and recopied from the embedded resource.
        /// </summary>
        private const int _dbVersion = 16; // HARDCODED version of database, you have to update it at each tablature change

        private const string _dbFilepathEmbeddedResource = "ZalbeVel.Core.Data.zalbevel.db";

        private SQLite.SQLiteAsyncConnection connection;
        private DatabaseInfo connectionInfo = new DatabaseInfo();
        private ISQLiteService sqliteService;

        public DatabaseService() : base()
        {
            sqliteService = Mvx.IoCProvider.Resolve<ISQLiteService>();
            CreateOrUpdateDB();
        }

        /// <summary>
        /// Retrieving of the connection singleton after creation/updating of database
        /// </summary>
        /// <returns></returns>
        public SQLiteAsyncConnection GetAsyncConnection()
        {
            if (connection != null)
            {
                return connection;
            }

            // Returns null when CreateOrUpdateDB never assigned a connection.
            return null;
        }

        /// <summary>
        /// Create or update database after new app version
        /// </summary>
        public void CreateOrUpdateDB()
        {
            var assembly = GetType().GetTypeInfo().Assembly;

            var streamToCopy = assembly.GetManifestResourceStream(_dbFilepathEmbeddedResource);

            // streamToCopy contains the ressource file in resource
            Trace("CreateOrUpdateDB DB Stream is correctly loaded ? " + (streamToCopy != null).ToString());
            Trace("CreateOrUpdateDB for bdd in version " + _dbVersion.ToString());

            // The stored info must be read before DeleteDB, because ApplySettings reuses its
            // CodePostal on the new database.
            connectionInfo = sqliteService.GetInfosDB();
            int deviceDbVersion = connectionInfo.DbVersion;
            if (_dbVersion == deviceDbVersion)
            {
                Trace("CreateOrUpdateDB bdd found on device in same version " + deviceDbVersion.ToString());
                // The embedded copy is not needed, so its stream is closed here.
                streamToCopy?.Dispose();
                connection = sqliteService.GetConnectionDB();
            }
            else
            {
                // delete old related db if it exists
                sqliteService.DeleteDB();
                Trace("CreateOrUpdateDB bdd (if existing) destroyed on device (version " + deviceDbVersion.ToString() + ")");

                connection = sqliteService.CreateDB(streamToCopy);
                Trace("CreateOrUpdateDB bdd installed on device (version " + _dbVersion.ToString() + ")");

                // This is always true inside the else branch, so settings are reapplied after
                // every reinstall.
                if (_dbVersion != deviceDbVersion)
                {
                    ApplySettings();
                    Trace("CreateOrUpdateDB bdd updated with user settings on device");
                }
            }
        }

        private void ApplySettings()
        {
            Trace("ApplySettings");
            if (connectionInfo != null && !string.IsNullOrEmpty(connectionInfo.CodePostal))
            {
                SettingsEntity settings = new SettingsEntity();
                settings.CodePostal = connectionInfo.CodePostal;
                settings.CguAccepted = 1;
                Trace("ApplySettings action update settings in bdd with codePostal = " + connectionInfo.CodePostal);

                // Waited for, so that the first read of the settings finds the postal code.
                connection.InsertAsync(settings).Wait();
                Trace("ApplySettings settings updated");
            }
            else
            {
                Trace("ApplySettings no action, old settings not found");
            }
        }
    }
}
