/*
 * Code-behind that builds the page's XAML-declared content when it is constructed.
 */
namespace ZalbeVel.Core.Pages.CarouselMetformine
{
    public partial class StopMetforminePage
    {
        public StopMetforminePage()
        {
            InitializeComponent();
        }
    }
}
