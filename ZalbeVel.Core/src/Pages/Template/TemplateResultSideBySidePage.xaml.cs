/*
 * Code-behind that loads the page layout and lets the bound TemplateResultSideBySideViewModel
 * decide what happens when the hardware back button is pressed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVel.Core.ViewModels.Template;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateResultSideBySidePage
    {
        /// <summary>
        /// Cached on each back press; nothing else in this part reads it.
        /// </summary>
        private TemplateResultSideBySideViewModel _vm;
        
        public TemplateResultSideBySidePage()
        {
            InitializeComponent();

        }

        protected override bool OnBackButtonPressed()
        {
            bool val = false;
            // The context is set after construction, so it is read on each press.
            _vm = (TemplateResultSideBySideViewModel) BindingContext;
            
            if (_vm != null)
            {
                val = _vm.BackButtonPressed();
            }
            
            // True consumes the press, and false lets default navigation proceed.
            return val;
        }
    }
}
