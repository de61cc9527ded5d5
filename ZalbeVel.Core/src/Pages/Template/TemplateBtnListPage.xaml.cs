/*
 * Code-behind that hands hardware back presses to the bound TemplateBtnListViewModel and returns
 * its answer, so a true result consumes the press.
 */
using ZalbeVel.Core.ViewModels.Template;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateBtnListPage
    {

        public TemplateBtnListPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Stays false when no view model is bound, leaving the default back handling of
            // Xamarin.Forms in place.
            bool val = false;
            
            TemplateBtnListViewModel viewModel = (TemplateBtnListViewModel) BindingContext;
            
            if (viewModel != null)
            {
                val = viewModel.BackButtonPressed();
            }
            
            return val;
        }

    }
}
