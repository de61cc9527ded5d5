/*
 * Code-behind that builds the page from XAML and routes hardware back presses to the bound
 * TemplateQuestionListViewModel, whose result decides whether the press is consumed.
 */
using System;
using ZalbeVel.Core.ViewModels.Template;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Pages.Template
{
    public partial class TemplateQuestionListPage
    {
        public TemplateQuestionListPage()
        {
	        // A failure while loading the XAML reaches whoever creates the page unchanged.
	        try
	        {
		        InitializeComponent();
	        }
	        catch(Exception)
	        {
		        throw;
	        }
        }

        protected override bool OnBackButtonPressed()
        {
            bool isBackButtonPressed = false;

            // Read at press time; a context of another type throws.
            TemplateQuestionListViewModel viewModel = (TemplateQuestionListViewModel) BindingContext;
            
            if (viewModel != null)
            {
                isBackButtonPressed = viewModel.BackButtonPressed();
            }

            // Stays false when no view model is bound, so default back handling applies.
            return isBackButtonPressed;
        }

    }
}
