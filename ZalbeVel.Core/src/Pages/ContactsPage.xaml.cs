using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class ContactsPage : MvxContentPage
    {
        public ContactsPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Pop animation is enabled only on Android.
            var platform = (Device.RuntimePlatform == "Android") ? true : false;
            Navigation.PopToRootAsync(platform);
            // Returning true always consumes the back press, so the only effect is the pop to
            // root.
            return true;
        }
    }
}
