/*
 * Code-behind that loads the page layout and hands each hardware back press to the bound
 * TemplateResultMessageViewModel, caching the cast context in a field as it does so.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalbeVel.Core.ViewModels.Template;
using Xamarin.Forms.Internals;
using Debug = System.Diagnostics.Debug;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateResultMessagePage
    {
        /// <summary>
        /// Written only in OnBackButtonPressed, so it stays null until the first back press.
        /// </summary>
        private TemplateResultMessageViewModel _vm;
        
        public TemplateResultMessagePage()
        {
            InitializeComponent();

        }

        protected override bool OnBackButtonPressed()
        {
            bool val = false;
            
            // Read on each press: the context is set after construction. Any other type throws.
            _vm = (TemplateResultMessageViewModel) BindingContext;

            // A null context skips the view model call, and the press falls through to default
            // back handling.
            if (_vm != null)
            {
                val = _vm.BackButtonPressed();
            }
            
            return val;
        }
    }
}
