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
            // This is captured once at construction. If it is null, back presses fall through to
            // default navigation.
            _vm = (TemplateResultCardViewModel)DataContext;
        }

        protected override bool OnBackButtonPressed()
        {
            // False leaves back handling to the platform when no view model exists.
            var ret = false;
            if (_vm != null)
            {
                ret = _vm.BackButtonPressed();
            }
            return ret;
        }
    }
}
