// Stand-in for MvvmCross's navigation service (MvvmCross is not served here): builds the view model
// through the container, runs Prepare and Initialize, and hands it to the view presenter.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        Task<bool> Show(IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Navigate(Type viewModelType);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewPresenter _presenter;

        public MvxNavigationService(IMvxViewPresenter presenter) => _presenter = presenter;

        public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel));

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
            => Show(vm => ((TViewModel)vm).Prepare(param), typeof(TViewModel));

        public Task<bool> Navigate(Type viewModelType) => Show(null, viewModelType);

        private async Task<bool> Show(Action<IMvxViewModel> prepare, Type viewModelType)
        {
            // Counted as work in flight on the UI thread's context, as an async command is.
            var context = SynchronizationContext.Current;
            context?.OperationStarted();
            try
            {
                return await Present(prepare, viewModelType);
            }
            finally
            {
                context?.OperationCompleted();
            }
        }

        private async Task<bool> Present(Action<IMvxViewModel> prepare, Type viewModelType)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            viewModel.Prepare();
            prepare?.Invoke(viewModel);
            // As with MvvmCross, Initialize starts before the view is shown and is not awaited by it.
            var initialize = viewModel.Initialize();
            var shown = await _presenter.Show(viewModel);
            try
            {
                await initialize;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[mvx] {viewModelType.Name}.Initialize failed: {e}");
            }
            return shown;
        }
    }
}
