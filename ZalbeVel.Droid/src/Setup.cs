/*
 * Configures MvvmCross Forms on Android, tying CoreApp to the Forms App. The constructor
 * initialises the IoC container, registers services and initialises the carousel renderer, in that
 * order. The created page presenter is also registered as a singleton so it can be resolved
 * elsewhere, and logging goes through Serilog to the Android log at Debug level.
 */
using Android.Content;
using MvvmCross;
using Serilog;
using ZalbeVel.Core;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.Services.ConnectionManager;
using MvvmCross.Forms.Platforms.Android.Core;
using MvvmCross.Forms.Presenters;
using Xamarin.Forms.Platform.Android;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.IoC;
using MvvmCross.Core;
using Android.OS;
using Window = Android.Views.Window;
using WindowManagerFlags = Android.Views.WindowManagerFlags;
using ZalbeVel.Droid.Renderers;
using CarouselView.FormsPlugin.Android;

namespace ZalbeVel.Droid
{
    public class Setup : MvxFormsAndroidSetup<CoreApp, Core.App>
    {
        public Setup()
        {
            // Runs before service registration, so the container exists when services are added to
            // it.
            InitializeIoC();

            InitializeServices();

            InitializeRenderers();
        }

        protected sealed override IMvxIoCProvider InitializeIoC()
            => base.InitializeIoC();

        protected override IMvxFormsPagePresenter CreateFormsPagePresenter(IMvxFormsViewPresenter viewPresenter)
        {
            var formsPagePresenter = base.CreateFormsPagePresenter(viewPresenter);
            Mvx.IoCProvider.RegisterSingleton(formsPagePresenter);
            return formsPagePresenter;
        }

        public override MvvmCross.Logging.MvxLogProviderType GetDefaultLogProviderType() => MvvmCross.Logging.MvxLogProviderType.Serilog;

        protected override MvvmCross.Logging.IMvxLogProvider CreateLogProvider()
        {
            // The global logger is configured before the base call, so the provider built there
            // writes to the Android log.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.AndroidLog()
                .CreateLogger();

            return base.CreateLogProvider();
        }

        /// <summary>
        /// Each creatable type whose name ends in Service is registered under its interfaces as a
        /// singleton that is built on first resolve, e.g. SizingService as ISizingService.
        /// </summary>
        private void InitializeServices() => CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();

        private void InitializeRenderers() => CarouselViewRenderer.Init();

    }
}
