/*
 * Page whose back press is handed to its view model's BackButtonPressed, whose result decides
 * whether the press is consumed; with no view model bound, it returns false and the platform
 * handles the press.
 */
using ZalbeVel.Core.ViewModels;
using ZalbeVel.Core.Controls;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class CalculOutputAMPage : MvxContentPage
    {

        CalculOutputAMViewModel _vm;
        public CalculOutputAMPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var ret = false;
            // Read on each press: the context is set after construction.
            _vm = (CalculOutputAMViewModel)DataContext;
            if (_vm != null)
            {
                ret = _vm.BackButtonPressed();
            }
            return ret;
        }
    }
}
