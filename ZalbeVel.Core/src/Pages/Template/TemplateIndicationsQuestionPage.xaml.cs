/*
 * Delegates the indication-question screen's hardware back press to
 * TemplateIndicationsQuestionViewModel and returns its verdict as whether the press was handled.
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
    public partial class TemplateIndicationsQuestionPage : MvxContentPage
    {
        public TemplateIndicationsQuestionPage()
        {
            try
            {
                InitializeComponent();

            }
            catch (System.Exception)
            {
                throw;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Without a bound view model the method returns false and the page is popped as usual.
            bool result = false;
            TemplateIndicationsQuestionViewModel viewModel = (TemplateIndicationsQuestionViewModel)this.DataContext;
            if (viewModel != null)
            {
                // The view model's BackButtonPressed result is returned unchanged.
                result = viewModel.BackButtonPressed();
            }

            return result;
        }
    }
}
