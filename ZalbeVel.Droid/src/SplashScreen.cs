/*
 * Launcher activity that shows the splash layout while MvvmCross setup runs, then starts
 * MainActivity in place of the usual app start. NoHistory keeps the splash screen off the back
 * stack.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Core;
using ZalbeVel.Core;
using System.Threading.Tasks;
using ZalbeVel.Core.Services;
using MvvmCross.Forms.Platforms.Android.Views;

namespace ZalbeVel.Droid
{
    [Activity(Icon = "@drawable/ic_launcher"
        , Theme = "@style/AppTheme.Splash"  // Tell Android to load assets from values/styles.xml this Activity uses, and to use the theme from that
        , MainLauncher = true
        , NoHistory = true
        , ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class SplashScreen : MvxFormsSplashScreenActivity<Setup, CoreApp, Core.App>
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {
            
        }
        protected override Task RunAppStartAsync(Bundle bundle)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            // Extras from the launching intent are passed on so MainActivity receives them; Extras
            // is null when the app was started without any.
            if (Intent.Extras != null)
            {
                intent.PutExtras(Intent.Extras);
            }
            StartActivity(intent);

            // The task is already complete, so nothing waits on MainActivity starting.
            return Task.CompletedTask;
        }
    }
}
