/*
 * Base for the app's view models. Its constructor pulls the navigation, device, style, context and
 * statistics services from the MvvmCross IoC container, and because a base constructor runs first,
 * every derived constructor can already use them. StyleService and ContextService are bindable and
 * raise change notifications; the other services are fields that derived classes can reach. The
 * protected Go... helpers and SendStat pass straight through to the navigation and statistics
 * services.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using ZalbeVel.Core.Services;

namespace ZalbeVel.Core.ViewModels
{
    public class CoreViewModel : MvxViewModel<object>
    {
        /// <summary>
        /// Shared with derived classes; HomeViewModel calls initStat and SendStat on it directly
        /// when a category is opened.
        /// </summary>
        internal protected IStatisticsService statisticsService;
        internal protected INavigationService internalNavService;
        internal protected IDeviceService deviceService;
        public IStyleService StyleService
        {
            get { return _styleService; }
            set
            {
                _styleService = value;
                RaisePropertyChanged("StyleService");
            }
        }
        private IStyleService _styleService;
        public IContextService ContextService
        {
            get { return _contextService; }
            set
            {
                _contextService = value;
                RaisePropertyChanged("ContextService");
            }
        }
        private IContextService _contextService;
        public CoreViewModel()
        {
            this.internalNavService = Mvx.IoCProvider.Resolve<INavigationService>();
            this.deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
            // PageViewModel's constructor reads StyleService as soon as this constructor returns,
            // so it must be resolved here rather than later in Initialize.
            this.StyleService = Mvx.IoCProvider.Resolve<IStyleService>();
            this.ContextService = Mvx.IoCProvider.Resolve<IContextService>();
            this.statisticsService = Mvx.IoCProvider.Resolve<IStatisticsService>();
        }

        public override void Prepare(object parameter)
        {
        }

        public void Trace(string message)
        {

        }

        #region stat
        public void SendStat(string message) {
            this.statisticsService.SendStat(message);
        }

        public void SendStat(string message, Dictionary<string, string> properties, Dictionary<string, double> measurements) {
            this.statisticsService.SendStat(message);
        }
        #endregion stat

        protected void GoHomePage() {
            this.internalNavService.GoHomePage();
        }

        /// <summary>
        /// Removes the last breadcrumb from ContextService before asking the navigation service for
        /// the previous page, and always reports the press as handled by returning true.
        /// </summary>
        public bool BackButtonPressed()
        {
            Trace("Back Button Pressed !");
            ContextService.removeLastBreadCrumbs();
            this.internalNavService.GoPreviousPage();
            return true;
        }

        protected void GoContactsPage()
        {
            this.internalNavService.GoContacts();
        }

        protected void GoCotationPage()
        {
            this.internalNavService.GoCotationPage();
        }

        protected void GoParameterPage()
        {
            this.internalNavService.GoParameterPage();
        }

        protected void GoToNextScreen(object param)
        {
            this.internalNavService.GoNextScreen(param);
        }

        protected void GoDoseMetMaxPage()
        {
            this.internalNavService.GoDoseMetMaxPage();
        }
    }
}
