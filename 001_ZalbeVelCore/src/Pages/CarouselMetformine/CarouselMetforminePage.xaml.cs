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
    }
}
