/*
 * Shows the favourites page from its markup and hands hardware back presses to the bound view
 * model.
 */
using MvvmCross.Forms.Views;
using ZalbeVel.Core.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace ZalbeVel.Core.Pages

{
    public partial class AtListFavorisPage : MvxContentPage
    {
        public AtListFavorisPage()
        {
            InitializeComponent();
        }


        protected override bool OnBackButtonPressed()
        {
            // A null context gives false, which leaves the default back navigation in place.
            return (((CoreViewModel)this.DataContext)?.BackButtonPressed()).GetValueOrDefault();
        }
    }
}
