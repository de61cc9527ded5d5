using Xamarin.Forms;

namespace ZalbeVel.Core.Pages.Items
{
    /// <summary>
    /// Top bar shared by the pages; its binding context is the page's TopNavBarViewModel.
    /// </summary>
    public partial class TopNavBarView : ContentView
    {
        public TopNavBarView()
        {
            InitializeComponent();
        }
    }
}
