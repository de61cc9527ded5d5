/*
 * Page that turns a back press into a return to the navigation root, animated only on Android, and
 * always reports the press as handled.
 */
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
            var animated = Device.RuntimePlatform == Device.Android;
            // Not awaited, so the method returns before the navigation finishes.
            Navigation.PopToRootAsync(animated);
            return true;
        }
    }
}
