using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.Parameters
{
    /// <summary>
    /// "Plus" menu: one row per entry of the view model's Data, each tap handed to
    /// OpenParameterCommand.
    /// </summary>
    public partial class ParameterPage : MvxContentPage
    {
        public ParameterPage()
        {
            InitializeComponent();
        }
    }
}
