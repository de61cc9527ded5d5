/*
 * Builds the settings page's view from its XAML through InitializeComponent.
 */
using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.Settings
{
    public partial class SettingsPage : MvxContentPage
    {
        public SettingsPage()
        {
            InitializeComponent();
        }
    }
}
