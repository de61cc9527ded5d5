using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVel.Core.ViewModels.Template;
using Debug = System.Diagnostics.Debug;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateResultMeasurePage
    {
        private TemplateResultMeasureViewModel _vm;
        
        public TemplateResultMeasurePage()
        {
            InitializeComponent();
            // Read once after the XAML loads, so a BindingContext set later is never seen. A null
            // context passes the cast; any other type throws.
            _vm = (TemplateResultMeasureViewModel) BindingContext;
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
