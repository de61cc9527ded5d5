/*
 * Replaces the default Android renderer for every NavigationPage, so that page transitions use
 * custom animations.
 */
using ZalbeVel.Droid.Renderers;
using Android.Content;
using AndroidX.Fragment.App;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(AnimationNavigationRenderer))]

namespace ZalbeVel.Droid.Renderers
{
    public class AnimationNavigationRenderer : NavigationPageRenderer
    {
        public AnimationNavigationRenderer(Context context)
            : base(context)
        {
        }

        protected override void SetupPageTransition(FragmentTransaction transaction, bool isPush)
        {
            // The arguments are the enter, exit, pop-enter and pop-exit animation resources. The
            // same two resources are used, swapped for pops, and isPush is not consulted.
            transaction.SetCustomAnimations(2130772000, 2130772001, 2130772001, 2130772000);
        }
    }
}
