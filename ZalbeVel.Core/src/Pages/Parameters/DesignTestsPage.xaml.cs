using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.Parameters
{
    /// <summary>
    /// Design test page: its margin takes the view model's colour.
    /// </summary>
    public partial class DesignTestsPage : MvxContentPage
    {
        public DesignTestsPage()
        {
            InitializeComponent();
        }
    }
}
