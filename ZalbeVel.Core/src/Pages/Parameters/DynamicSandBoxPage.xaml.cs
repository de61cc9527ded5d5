using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.Parameters
{
    /// <summary>
    /// Sandbox page whose label size and spacing follow the view model.
    /// </summary>
    public partial class DynamicSandBoxPage : MvxContentPage
    {
        public DynamicSandBoxPage()
        {
            InitializeComponent();
        }
    }
}
