/*
 * Loads the app's XAML resources on construction, and a static method picks dark or light styling
 * from the system theme.
 */
using ZalbeVel.Core.Services;
using MvvmCross;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core
{
    public partial class App : Application
    {
        private static IStyleService styleService;

        public App()
        {
            InitializeComponent();
            ApplyTheme();
        }

        public static void ApplyTheme()
        {
            // IStyleService must already be registered in the container before ApplyTheme is
            // called.
            styleService = Mvx.IoCProvider.Resolve<IStyleService>();

            // Any theme other than Dark, including Unspecified, falls back to light styling.
            if (AppInfo.RequestedTheme == AppTheme.Dark)
                styleService.SetDarkTheme();
            else
                styleService.SetLightTheme();
        }
    }
}
