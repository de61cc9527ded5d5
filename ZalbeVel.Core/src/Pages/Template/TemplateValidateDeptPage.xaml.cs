/*
 * Code-behind that only loads the page's XAML layout and adds no behaviour here.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateValidateDeptPage
    {
        public TemplateValidateDeptPage()
        {
            InitializeComponent();
        }
    }
}
