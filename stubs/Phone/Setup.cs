// Stand-in for the Android head's start (SplashScreen -> Setup, ZalbeVel.Droid/src): the Forms
// platform, the container, the phone's services registered by name as Setup.InitializeServices
// does, CoreApp.Initialize(), new App(), then AppStart.
using System.Reflection;
using MvvmCross;
using MvvmCross.Forms.Presenters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZalbeVel.Core;

namespace ZalbeVel.Phone
{
    public static class Setup
    {
        public static void Start()
        {
            Device.PlatformServices = new PhonePlatformServices();
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();

            Mvx.IoCProvider = new MvxIoCProvider();
            Mvx.IoCProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(new MvxFormsPagePresenter()));
            typeof(Setup).GetTypeInfo().Assembly.CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();

            var coreApp = new CoreApp();
            Mvx.IoCProvider.RegisterSingleton<IMvxApplication>(coreApp);
            coreApp.Initialize();

            Application.Current = new App();
            Mvx.IoCProvider.Resolve<IMvxAppStart>().Start();
        }
    }
}
