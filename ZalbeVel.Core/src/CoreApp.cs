/*
 * Registers every creatable type whose name ends in "Service" under its interfaces, and every type
 * ending in "Repository" under its own type, as singletons built on first resolve, then makes
 * AppStart the start object.
 */
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace ZalbeVel.Core
{
    public class CoreApp : MvxApplication
    {
        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            CreatableTypes()
                .EndingWith("Repository")
                .AsTypes()
                .RegisterAsLazySingleton();

            RegisterCustomAppStart<AppStart>();
        }
    }
}
