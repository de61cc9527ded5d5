using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalbeVel.Tests
{
    /// <summary>Each test starts the app on a phone with a data folder of its own.</summary>
    public abstract class PhoneTest
    {
        protected static Phone.Phone Boot(string dataFolder = null)
        {
            Environment.SetEnvironmentVariable("PHONE_NETWORK", null);
            Environment.SetEnvironmentVariable("PHONE_STORE_VERSION", null);
            return Phone.Phone.Boot(dataFolder ?? NewFolder());
        }

        /// <summary>A phone whose first launch saved the postal code: the app starts on Home.</summary>
        protected static Phone.Phone BootAtHome(string zipCode = "75000", string dataFolder = null)
        {
            dataFolder = dataFolder ?? NewFolder();
            Boot(dataFolder);
            using (var db = new SQLite.SQLiteConnection(Path.Combine(dataFolder, "Documents", "zalbevel.db")))
                db.Execute("insert into Settings (CodePostal, CguAccepted) values (?, 1)", zipCode);
            SQLite.SQLiteAsyncConnection.ResetPool();
            return Boot(dataFolder);
        }

        /// <summary>Runs the user's commands from Home.</summary>
        protected static Phone.Phone Run(params string[] commands)
        {
            var phone = BootAtHome();
            foreach (var command in commands)
                phone.Do(command);
            return phone;
        }

        protected static string NewFolder() => Path.Combine(Path.GetTempPath(), "zalbevel-tests", Guid.NewGuid().ToString("N"));
    }
}
