using ZalbeVel.Core.ViewModels.Template;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    /// <summary>
    /// template result card page is here to separate display of the ressource
    /// </summary>
    public partial class TemplateResultCardPage : MvxContentPage
    {
        TemplateResultCardViewModel _vm;
        public TemplateResultCardPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // False leaves back handling to the platform when no view model exists.
            var ret = false;
            // Read on each press: the context is set after construction.
            _vm = (TemplateResultCardViewModel)DataContext;
            if (_vm != null)
            {
                ret = _vm.BackButtonPressed();
            }
            return ret;
        }
    }
}
