/*
 * MvvmCross content page whose constructor only loads its XAML-defined layout.
 */
using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.CarouselMetformine
{
    public partial class DoseMaxMetforminePage : MvxContentPage
	{
		public DoseMaxMetforminePage ()
		{
			InitializeComponent ();
        }
	}
}
