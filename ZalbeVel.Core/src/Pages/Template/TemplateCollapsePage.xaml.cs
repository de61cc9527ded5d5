/*
 * Routes the collapsible-section screen's back press to TemplateCollapseViewModel; the page itself
 * holds no navigation logic.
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
    public partial class TemplateCollapsePage : MvxContentPage
    {
        public TemplateCollapsePage()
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
            // The default answer is false, which lets Xamarin.Forms run its normal back behaviour
            // when DataContext is null.
            bool result = false;
            TemplateCollapseViewModel viewModel = (TemplateCollapseViewModel)this.DataContext;
            if (viewModel != null)
            {
                // The view model alone decides whether the press is consumed (true) or passed on
                // (false).
                result = viewModel.BackButtonPressed();
            }

            return result;
        }
    }
}
