// Plain stand-in for the app-store version plugin Plugin.LatestVersion, which is not served here.
// The store is never reached: the installed version is the setting PHONE_APP_VERSION (as the
// phone's AppInfo gives it), the store's version the setting PHONE_STORE_VERSION (the installed
// one when unset), and opening the store is only reported.
using System;
using System.Threading.Tasks;

namespace Plugin.LatestVersion
{
    public interface ILatestVersion
    {
        Task<bool> IsUsingLatestVersion();
        Task OpenAppInStore();
        Task OpenAppInStore(string appName);
    }

    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new StoreVersion();

        private class StoreVersion : ILatestVersion
        {
            public Task<bool> IsUsingLatestVersion()
            {
                var installed = Environment.GetEnvironmentVariable("PHONE_APP_VERSION") ?? "1.0.0";
                var store = Environment.GetEnvironmentVariable("PHONE_STORE_VERSION") ?? installed;
                return Task.FromResult(new Version(installed) >= new Version(store));
            }

            public Task OpenAppInStore() => OpenAppInStore(null);

            public Task OpenAppInStore(string appName)
            {
                Console.WriteLine($"[phone] opens the app store page{(appName == null ? "" : " of " + appName)}");
                return Task.CompletedTask;
            }
        }
    }
}
