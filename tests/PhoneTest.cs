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

        protected static string NewFolder() => Path.Combine(Path.GetTempPath(), "zalbevel-tests", Guid.NewGuid().ToString("N"));
    }
}
