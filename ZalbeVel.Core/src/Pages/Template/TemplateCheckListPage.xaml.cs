/*
 * Passes the checklist screen's hardware back press to its TemplateCheckListViewModel and returns
 * that model's answer to Xamarin.Forms.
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
    public partial class TemplateCheckListPage : MvxContentPage
    {
        public TemplateCheckListPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                throw;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Stays false when no view model is bound, so the platform performs its default back
            // navigation.
            bool result = false;
            TemplateCheckListViewModel viewModel = (TemplateCheckListViewModel)this.DataContext;
            if (viewModel != null)
            {
                // True tells Xamarin.Forms the press was handled and the page stays; false lets it
                // pop.
                result = viewModel.BackButtonPressed();
            }

            return result;
        }
    }
}
