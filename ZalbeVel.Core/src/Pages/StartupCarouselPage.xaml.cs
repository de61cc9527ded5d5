/*
 * Startup page that swallows every hardware back press by returning true, so the user cannot leave
 * it that way.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class StartupCarouselPage : MvxContentPage

    {
        public StartupCarouselPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
