/*
 * MvvmCross page; the constructor loads the XAML layout and nothing else.
 */
using MvvmCross.Forms.Views;

namespace ZalbeVel.Core.Pages.Parameters
{
    public partial class ChangePostalCodePage : MvxContentPage
	{
		public ChangePostalCodePage ()
		{
			InitializeComponent ();
		}
    }
}
