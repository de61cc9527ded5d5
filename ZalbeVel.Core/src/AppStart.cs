/*
 * Decides the first screens and starts App Center, replacing MvvmCross's default navigation to a
 * first view model. It first reads the value from GetCurrentCodePostal, always opens the home
 * page, and opens the carousel page on top of it when that value is null or empty. It then starts
 * Analytics, Crashes and Push. A static handler turns each incoming push into an alert on the main
 * thread, built from the push's "title" and "message" entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVel.Core.Services;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Push;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace ZalbeVel.Core
{
    public class AppStart : MvxAppStart
    {
        private const string AppCenterDroidId = "YOUR_APPCENTER_ANDROID_APP_SECRET";
        private const string AppCenterIosId = "YOUR_APPCENTER_IOS_APP_SECRET";
        private readonly INavigationService _internalNavigationService;
        private readonly IDataService _dataService;
        public AppStart(IMvxApplication app, IMvxNavigationService mvxNavigationService, INavigationService internalNavigationService, IDataService dataService) : base(app, mvxNavigationService)
        {
            _internalNavigationService = internalNavigationService;
            _dataService = dataService;
        }

        /// <summary>
        /// The hint is ignored. Navigation from settings runs before App Center starts, and neither
        /// step is awaited.
        /// </summary>
        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            InitFromSettings();
            InitAppcenter();
        }

        private void Trace(string message)
        {
        }
        private void InitFromSettings()
        {
            Trace("InitFromSettings begins");

            var cp = _dataService.GetCurrentCodePostal();

            Trace("InitFromSettings register Categories");

            // The home page opens in both cases, so the carousel page opened below goes on top of
            // it.
            _internalNavigationService.GoHomePage();

            if (string.IsNullOrEmpty(cp))
            {
                Trace("InitFromSettings register carrousel");
                _internalNavigationService.GoToCarouselPageAsync(false);
                
                return;
            }           
        }

        #region Appcenter

        private void InitAppcenter()
        {
            // After Start has run once, Configured is true, so a second pass through this method
            // does not subscribe the handler again.
            if (!AppCenter.Configured)
                Push.PushNotificationReceived += OnPushNotificationReceived;

            // One string carries the secret for each platform, and the SDK uses the entry for the
            // platform it runs on.
            AppCenter.Start($"ios={AppCenterIosId};android={AppCenterDroidId}",
                typeof(Analytics),
                typeof(Crashes),
                typeof(Push));
        }

        private static void OnPushNotificationReceived(object sender, PushNotificationReceivedEventArgs e)
        {
            // The alert touches the UI, so it is posted to the main thread rather than run on the
            // thread that raised the push event.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Keys are lower-cased so that "Title" or "TITLE" still match. Missing custom data
                // becomes an empty map, so no alert shows. Two keys differing only in case map to
                // the same key, and ToDictionary throws.
                var customData = (e.CustomData ?? new Dictionary<string, string>()).ToDictionary(kv => kv.Key.ToLower(), kv => kv.Value);
                // A push shows the "title" and "message" that it carries; one that carries neither
                // shows no alert.
                customData.TryGetValue("title", out var title);
                customData.TryGetValue("message", out var message);
                if (title == null && message == null)
                    return;

                // Only one of the two values may be set, and the alert is still shown with the
                // other one null.
                Application.Current.MainPage.DisplayAlert(title, message, "OK");
            });
        }
        #endregion
    }
}
