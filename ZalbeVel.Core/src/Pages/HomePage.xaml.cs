/*
 * On the home page a back press asks a close service resolved from the MvvmCross container to
 * close the application. Only if that resolution gives null does it pop to the root and fall back
 * to the base handling.
 */
using ZalbeVel.Core.Services;
using MvvmCross;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class HomePage : MvxContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            var closeService = Mvx.IoCProvider.Resolve<ICloseApplicationService>();

            if (closeService != null)
            {
                closeService.CloseApplication();
            }
            else
            {
                var animated = Device.RuntimePlatform == Device.Android;

                Navigation.PopToRootAsync(animated);

                return base.OnBackButtonPressed();
            }

            // True marks the press as handled once the close request was made.
            return true;
        }
    }
}
