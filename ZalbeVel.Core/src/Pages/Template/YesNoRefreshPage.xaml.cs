/*
 * Handles the yes/no screen's back press: on a first-level YesNoRefreshViewModel it clears the
 * navigation stack back to the root page itself, and otherwise the view model decides.
 */
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels;
using ZalbeVel.Core.ViewModels.Template;
using MvvmCross;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class YesNoRefreshPage : MvxContentPage
    {
        private readonly IContextService _contextService;
        public YesNoRefreshPage()
        {
            _contextService = Mvx.IoCProvider.Resolve<IContextService>();
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            bool result = false;
            YesNoRefreshViewModel viewModel = (YesNoRefreshViewModel)this.DataContext;
            if (viewModel != null)
            {
                // First-level screens bypass the view model; returning true stops Xamarin.Forms
                // from also popping the page.
                if (viewModel.IsFirstLevel)
                {
                    // Only Android animates the pop; every other platform jumps to the root
                    // without animation.
                    bool animated = false;
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        animated = true;
                    }
                    Navigation.PopToRootAsync(animated);
                    return true;
                }

                result = viewModel.BackButtonPressed();
            }

            return result;
        }
    }
}
