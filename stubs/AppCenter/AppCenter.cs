// Plain stand-in for App Center (analytics, crashes, push), which is not served here. Nothing
// reaches the network: starts and events are written to the log (standard error), and a push is
// delivered to the running app through Push.Deliver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
            Console.Error.WriteLine($"[appcenter] started with {string.Join(", ", services.Select(s => s.Name))}");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name) => Console.Error.WriteLine($"[appcenter] event: {name}");
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}

namespace Microsoft.AppCenter.Push
{
    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public IDictionary<string, string> CustomData { get; set; }
    }

    public static class Push
    {
        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        /// <summary>What the push service does when a notification reaches the phone.</summary>
        public static void Deliver(IDictionary<string, string> customData)
        {
            Console.Error.WriteLine($"[appcenter] push: {string.Join(", ", customData.Select(kv => kv.Key + "=" + kv.Value))}");
            PushNotificationReceived?.Invoke(null, new PushNotificationReceivedEventArgs { CustomData = customData });
        }
    }
}
