/*
 * Declares page navigation, mostly parameterless jumps to named pages, plus a return to the
 * previous page and two calls that carry a value.
 */
using System.Threading.Tasks;

namespace ZalbeVel.Core.Services
{
    public interface INavigationService
    {
        void GoSettingsPage();

        void GoHomePage();

        /// <summary>
        /// The only asynchronous call here, so callers can await it.
        /// </summary>
        Task GoToCarouselPageAsync(bool parameter);

        void GoContacts();

        void GoToWeightEstimationPage();

        void GoCGUPage();

        void GoChangePostalCode();

        void GoCotationPage();

        void GoParameterPage();
        void GoPreviousPage();

        void GoDesignTestPage();

        void GoAboutPage();

        void GoDesignDynamicSandBoxPage();

        /// <summary>
        /// The parameter is typed as object, so callers and implementation must agree on what it
        /// holds.
        /// </summary>
        void GoNextScreen(object param);

        void GoDoseMetMaxPage();

        void GoTolMetPage();

        void GoStopMetPage();
    }
}
