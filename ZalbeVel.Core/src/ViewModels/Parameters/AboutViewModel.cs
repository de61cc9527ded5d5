/*
 * View model for the about page. After the base initialization it marks the menu bar entry and
 * sets the page title. It shows the back arrow in the top bar instead of the cross, then fills
 * Version from the platform's app version string.
 */
using ZalbeVel.Core.Models;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ZalbeVel.Core.ViewModels.Parameters
{
    public class AboutViewModel : PageViewModel
    {
        private string _version;
        public Thickness GlobalWhiteZoneSize => new Thickness(20, 0, 20, 0);
        public Thickness SeparatorWhiteZoneSize => new Thickness(0, 20, 0, 0);

        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
                RaisePropertyChanged(nameof(Version));
            }
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();

            menuNavBarViewModel.SelectPlus();

            TitrePage = "À propos d'seldeza Mémo";

            TopNavBarViewModel.IsCrossVisible = false;
            TopNavBarViewModel.IsArrowVisible = true;

            GetVersion();
        }

        /// <summary>
        /// Version raises a change notification on each set, so the page shows whichever of the two
        /// texts this method picks.
        /// </summary>
        private void GetVersion()
        {
            var version = AppInfo.VersionString;

            // A null or empty version string falls back to the title text with no version number
            // appended.
            if (!string.IsNullOrEmpty(version))
            {
                Version = "seldeza Mémo version " + version;
                return;
            }

            Version = "seldeza Mémo";
        }
    }
}
