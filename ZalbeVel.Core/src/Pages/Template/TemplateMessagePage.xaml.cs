/*
 * Code-behind that loads the page layout and asks the bound TemplateMessageViewModel whether a
 * hardware back press should be consumed.
 */
using ZalbeVel.Core.ViewModels.Template;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateMessagePage
    {

        public TemplateMessagePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            bool val = false;
            
            // Cast on each press; a context of another type throws instead of reaching the null
            // check.
            TemplateMessageViewModel viewModel = (TemplateMessageViewModel) BindingContext;
            
            if (viewModel != null)
            {
                val = viewModel.BackButtonPressed();
            }
            
            // True keeps the page, and false lets default back navigation proceed.
            return val;
        }

    }
}
