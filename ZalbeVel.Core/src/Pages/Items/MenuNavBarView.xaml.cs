using Xamarin.Forms;

namespace ZalbeVel.Core.Pages.Items
{
    /// <summary>
    /// Bottom bar shared by the pages; its binding context is the page's MenuNavBarViewModel.
    /// </summary>
    public partial class MenuNavBarView : ContentView
    {
        public MenuNavBarView()
        {
            InitializeComponent();
        }
    }
}
