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
            // This is read once in the constructor, so a DataContext assigned later is never seen.
            _vm = (CalculOutputAMViewModel)DataContext;
        }

        protected override bool OnBackButtonPressed()
        {
            // With no view model, false lets the platform run its default back behaviour.
            var ret = false;
            if (_vm != null)
            {
                ret = _vm.BackButtonPressed();
            }
            return ret;
        }
    }
}
