/*
 * Page that forwards back presses to its bound view model's BackButtonPressed and returns its
 * answer; with a null context it returns false, leaving the press to the platform.
 */
using ZalbeVel.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class WeightEstimationPage : MvxContentPage
    {
        public WeightEstimationPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var ret = false;
            var _vm = (WeightEstimationViewModel)DataContext;
            if (_vm != null)
            {
                ret = _vm.BackButtonPressed();
            }
            return ret;
        }
    }
}
