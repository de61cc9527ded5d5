// The phone's side of Xamarin.Essentials, which the phone stand-in (stubs/Phone) ships in place of
// the package's reference build (that one only throws). The members ZalbeVel calls, written from
// its callers. The phone's data folder is the personal folder (HOME, set by the phone from
// PHONE_DATA_DIR), its network the setting PHONE_NETWORK ("none" for no network), its app version
// the setting PHONE_APP_VERSION. What the phone would open, dial or share is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum AppTheme
    {
        Unspecified = 0,
        Light = 1,
        Dark = 2
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public static class AppInfo
    {
        public static string VersionString => Environment.GetEnvironmentVariable("PHONE_APP_VERSION") ?? "1.0.0";

        public static AppTheme RequestedTheme => AppTheme.Light;
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess
            => Environment.GetEnvironmentVariable("PHONE_NETWORK") == "none" ? NetworkAccess.None : NetworkAccess.Internet;
    }

    /// <summary>Kept in preferences.json of the phone's data folder.</summary>
    public static class Preferences
    {
        private static string FilePath
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "preferences.json");

        private static Dictionary<string, string> Load()
            => File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();

        public static bool ContainsKey(string key) => Load().ContainsKey(key);

        public static string Get(string key, string defaultValue)
            => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void Set(string key, string value)
        {
            var values = Load();
            values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"[phone] opens {uri}");
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Console.WriteLine($"[phone] dials {number}");
    }

    public class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"[phone] shares \"{request.Text}\" ({request.Title})");
            return Task.CompletedTask;
        }
    }
}
