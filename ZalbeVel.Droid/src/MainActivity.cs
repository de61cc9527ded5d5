using Android.App;
using Android.Content.PM;
using MvvmCross.Forms.Platforms.Android.Views;

namespace ZalbeVel.Droid
{
    /// <summary>
    /// The Forms activity that SplashScreen starts. It is an AppCompat activity, as the AppCompat
    /// navigation renderer needs, so its theme is an AppCompat one.
    /// </summary>
    [Activity(Theme = "@style/Theme.AppCompat.Light.NoActionBar"
        , ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class MainActivity : MvxFormsAppCompatActivity
    {
    }
}
