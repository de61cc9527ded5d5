/*
 * Forwards the template list screen's back press to TemplateListViewModel and reports its answer
 * to Xamarin.Forms.
 */
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Template;
using MvvmCross;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateListPage : MvxContentPage
    {
        public TemplateListPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // This false value is kept when DataContext is null and leaves back navigation to the
            // platform.
            bool result = false;
            TemplateListViewModel viewModel = (TemplateListViewModel)this.DataContext;
            if (viewModel != null)
            {
                result = viewModel.BackButtonPressed();
            }

            return result;
        }
    }
}
