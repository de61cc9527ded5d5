using ZalbeVel.Core.ViewModels.CarouselMetformine;
using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.CarouselMetformine
{
    public partial class CarouselMetforminePage : MvxContentPage
	{
		/// <summary>
		/// MvvmCross creates this page and binds its view model after construction.
		/// </summary>
		public CarouselMetforminePage ()
		{
			// Builds the carousel from XAML before any bindings can apply.
			InitializeComponent ();
        }

		protected override bool OnBackButtonPressed()
		{
			var ret = false;
			// Read at press time: the view model is bound after construction.
			var _vm = (CarouselMetformineViewModel)DataContext;
			if (_vm != null)
			{
				ret = _vm.BackButtonPressed();
			}
			return ret;
		}
    }
}
