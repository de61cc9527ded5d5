/*
 * Base for item view models. It adds two ways back: GoPreviousPage checks the breadcrumb depth
 * first, while Close goes straight back.
 */
using MvvmCross.ViewModels;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemViewModel : CoreViewModel
    {
        public ItemViewModel()
        {
        }

        protected void GoPreviousPage()
        {
            // With more than one breadcrumb level, the back-button handling runs, and the return
            // skips the direct navigation below.
            if (ContextService.getBreadCrumbsSize() > 1)
            {
                BackButtonPressed();
                return;
            }
            internalNavService.GoPreviousPage();
        }

        protected void Close(MvxViewModel mvxViewModel)
        {
            // Goes back through internalNavService without the breadcrumb check that
            // GoPreviousPage makes.
            internalNavService.GoPreviousPage();
        }
    }
}
