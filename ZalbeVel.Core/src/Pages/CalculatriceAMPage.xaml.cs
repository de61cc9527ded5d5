using ZalbeVel.Core.Controls;
using ZalbeVel.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages
{
    public partial class CalculatriceAMPage : MvxContentPage
    {
        CalculatriceAMViewModel _vm;
        public CalculatriceAMPage()
        {
            InitializeComponent();
        }

        protected void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Rejects decimal separators by putting the previous text back, so only whole-number
            // counts can be entered. A null text, as put back into an empty entry, has none.
            if (e.NewTextValue?.Contains(",") == true)
            {
                ((Entry)sender).Text = e.OldTextValue;
            }

            if (e.NewTextValue?.Contains(".") == true)
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // The view model decides whether the back press is consumed. Without a view model the
            // default back navigation happens.
            var ret = false;
            // Read on each press: the context is set after construction.
            _vm = (CalculatriceAMViewModel)DataContext;
            if (_vm != null)
            {
                ret = _vm.BackButtonPressed();
            }
            return ret;
        }
    }
}
