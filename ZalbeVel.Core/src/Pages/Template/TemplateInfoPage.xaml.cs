/*
 * Code-behind that loads the page layout and passes each back press to the bound
 * TemplateInfoViewModel, whose result tells Xamarin.Forms whether the press was handled.
 */
using ZalbeVel.Core.ViewModels.Template;
using Newtonsoft.Json.Linq;
using SQLite;
using Xamarin.Essentials;
using Image = Xamarin.Forms.Image;

namespace ZalbeVel.Core.Pages.Template
{
	public partial class TemplateInfoPage
	{
		public TemplateInfoPage()
		{
			InitializeComponent();
		}

        protected override bool OnBackButtonPressed()
        {
            bool isBackButtonPressed = false;

            // A binding context of any other type makes this cast throw.
            TemplateInfoViewModel viewModel = (TemplateInfoViewModel)BindingContext;
            
            if (viewModel != null)
            {
                isBackButtonPressed = viewModel.BackButtonPressed();
            }

            // False, which is also the value when nothing is bound, lets the default back
            // navigation run.
            return isBackButtonPressed;
        }

	}
}
