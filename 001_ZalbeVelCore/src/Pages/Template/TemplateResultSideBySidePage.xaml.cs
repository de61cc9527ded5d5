using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVel.Core.ViewModels.Template;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateResultSideBySidePage
    {
        private TemplateResultMessageViewModel _vm;
        
        public TemplateResultSideBySidePage()
        {
            InitializeComponent();
            // This page shares the message result view model. It is read once, so a later
            // BindingContext is never seen.
            _vm = (TemplateResultMessageViewModel) BindingContext;

        }

        /// <summary>
        /// True from the view model cancels the default back navigation. False, including when no
        /// view model exists, lets the platform go back.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool val = false;
            
            if (_vm != null)
            {
                val = _vm.BackButtonPressed();
            }
            
            return val;
        }
    }
}
