using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.Parameters
{
    /// <summary>
    /// About page: the app name with its installed version.
    /// </summary>
    public partial class AboutPage : MvxContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }
    }
}
