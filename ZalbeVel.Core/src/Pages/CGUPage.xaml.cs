/*
 * Shows the terms-of-use page, whose whole layout and content come from markup loaded at
 * construction.
 */
using MvvmCross.Forms.Views;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class CGUPage : MvxContentPage
    {
        public CGUPage()
        {
            InitializeComponent();
        }
    }
}
