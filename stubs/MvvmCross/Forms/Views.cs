// Stand-in for MvvmCross.Forms (MvvmCross is not served here): the content page bound to its view
// model, and the presenter that shows a view model's page by name (XxxViewModel -> XxxPage).
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    public class MvxContentPage : ContentPage
    {
        public object DataContext
        {
            get => BindingContext;
            set => BindingContext = value;
        }

        public IMvxViewModel ViewModel => BindingContext as IMvxViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel?.ViewAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel?.ViewDisappearing();
        }
    }
}

namespace MvvmCross.Forms.Presenters
{
    public class MvxFormsPagePresenter : IMvxViewPresenter
    {
        /// <summary>
        /// The first page becomes the application's main page inside a NavigationPage; later pages
        /// are pushed onto it.
        /// </summary>
        public async Task<bool> Show(IMvxViewModel viewModel)
        {
            var viewModelType = viewModel.GetType();
            var pageName = viewModelType.Name.Substring(0, viewModelType.Name.Length - "ViewModel".Length) + "Page";
            var pageType = viewModelType.Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == pageName && typeof(Page).IsAssignableFrom(t));
            if (pageType == null)
                throw new InvalidOperationException($"No page {pageName} for {viewModelType.Name}");

            var page = (Page)Activator.CreateInstance(pageType);
            page.BindingContext = viewModel;
            viewModel.ViewCreated();

            if (Application.Current.MainPage is NavigationPage navigationPage)
                await navigationPage.PushAsync(page);
            else
                Application.Current.MainPage = new NavigationPage(page);
            return true;
        }
    }
}
