/*
 * Page that carries shared styles in its markup; the constructor only loads that markup.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace ZalbeVel.Core.Pages
{
    public partial class Styles : ContentPage
    {
        public Styles()
        {
            InitializeComponent();
        }
    }
}
