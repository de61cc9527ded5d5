// Stand-in for MvvmCross's view models and application (MvvmCross is not served here): only the
// members that ZalbeVel and the phone stand-in call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            // Handlers run at once on the calling thread here, while MvvmCross by default raises
            // the event on the UI thread through its dispatcher.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
            return Task.CompletedTask;
        }

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return RaisePropertyChanged(((MemberExpression)body).Member.Name);
        }

        /// <summary>An empty name tells the bindings that every property changed.</summary>
        public Task RaiseAllPropertiesChanged() => RaisePropertyChanged(string.Empty);

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void Prepare();
        Task Initialize();
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void ViewCreated() { }
        public virtual void ViewAppearing() { }
        public virtual void ViewAppeared() { }
        public virtual void ViewDisappearing() { }
        public virtual void Prepare() { }
        public virtual Task Initialize() => Task.CompletedTask;
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        /// <summary>The creatable types of the assembly that holds the application class.</summary>
        protected IEnumerable<Type> CreatableTypes() => GetType().GetTypeInfo().Assembly.CreatableTypes();

        protected void RegisterCustomAppStart<TMvxAppStart>() where TMvxAppStart : class, IMvxAppStart
            => Mvx.IoCProvider.LazyConstructAndRegisterSingleton(typeof(IMvxAppStart),
                () => Mvx.IoCProvider.IoCConstruct(typeof(TMvxAppStart)));
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        protected readonly IMvxNavigationService NavigationService;

        /// <summary>
        /// The application argument is ignored here, while MvvmCross's app start keeps it and runs
        /// the application's startup before navigating to the first view model.
        /// </summary>
        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        public void Start(object hint = null) => NavigateToFirstViewModel(hint).GetAwaiter().GetResult();

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }
}
