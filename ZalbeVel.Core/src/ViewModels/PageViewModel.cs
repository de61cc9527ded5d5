/*
 * Base for every page view model. Its constructor creates the menu bar and top bar view models,
 * each given this page, then reads the label margin and button height from the StyleService that
 * CoreViewModel has already resolved. The MainColor, icone, flecheIcone and TitrePage setters copy
 * their value into TopNavBarViewModel, so the top bar follows the page. Protected helpers style
 * the Xamarin.Forms NavigationPage bar of the application's main page and forward more calls to
 * the navigation service, and OpenWebLinkAsync opens a link with the system launcher.
 */
using ZalbeVel.Core.ViewModels.Items;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels
{
    public class PageViewModel : CoreViewModel
    {
        #region Varaibles
        private Thickness marginLabel;
        private int _heightButton;
        /// <summary>
        /// Default main color until a setter or InitColorsFromCategoryName changes it.
        /// </summary>
        private Color _MainColor = Color.FromHex("#44679f");
        internal protected MenuNavBarViewModel menuNavBarViewModel;
        internal protected TopNavBarViewModel topNavBarViewModel;
        #endregion Variables

        public PageViewModel()
        {
            // The top bar must exist before TitrePage is set below, because that setter writes
            // into TopNavBarViewModel.PageName and would throw on a null bar.
            this.MenuNavBarViewModel = new MenuNavBarViewModel(this);
            this.TopNavBarViewModel = new TopNavBarViewModel(this);
            this.emptyTitle = string.Empty;
            this.TitrePage = "TitrePage";
            // The margin and button height are read once here; later theme changes do not reach
            // them unless their setters are called again.
            MarginLabel = StyleService.getMarginLabel();
            HeightButton = StyleService.getHeightButton();
        }

        //for label
        public Thickness MarginLabel
        {
            get { return marginLabel; }
            set
            {
                marginLabel = value;
                RaisePropertyChanged(() => MarginLabel);
            }
        }

        public int HeightButton
        {
            get { return _heightButton; }
            set
            {
                _heightButton = value;
                RaisePropertyChanged(() => HeightButton);
            }
        }

        public MenuNavBarViewModel MenuNavBarViewModel
        {
            get
            {
                return menuNavBarViewModel;
            }
            set
            {
                menuNavBarViewModel = value;
                RaisePropertyChanged(() => MenuNavBarViewModel);
            }
        }
        public TopNavBarViewModel TopNavBarViewModel
        {
            get
            {
                return topNavBarViewModel;
            }
            set
            {
                topNavBarViewModel = value;
                RaisePropertyChanged(() => TopNavBarViewModel);
            }
        }

        private string _emptyTitle;

        public string emptyTitle
        {
            get { return _emptyTitle; }
            set
            {
                _emptyTitle = value;
                RaisePropertyChanged(() => emptyTitle);
            }
        }

        /// <summary>
        /// Also sets TopNavBarViewModel.PageColor, so the bar styling in InitColorsFromCategoryName
        /// uses the same color the top bar shows.
        /// </summary>
        public Color MainColor
        {
            get { return _MainColor; }
            set
            {
                _MainColor = value;
                TopNavBarViewModel.PageColor = value;
                RaisePropertyChanged(() => MainColor);
            }
        }

        private string _icone;
        public string icone
        {
            get { return _icone; }
            set
            {
                _icone = value;
                TopNavBarViewModel.Icone = value;
                RaisePropertyChanged(() => icone);
            }
        }

        private string _flecheIcone;
        public string flecheIcone
        {
            get { return _flecheIcone; }
            set
            {
                _flecheIcone = value;
                TopNavBarViewModel.FlecheIcone = value;
                RaisePropertyChanged(() => flecheIcone);
            }
        }

        /// <summary>
        /// Writes the title into TopNavBarViewModel.PageName as well; HomeViewModel sets its page
        /// title through this property.
        /// </summary>
        private string _TitrePage;
        public string TitrePage
        {
            get { return _TitrePage; }
            set
            {
                _TitrePage = value;
                TopNavBarViewModel.PageName = value;
                RaisePropertyChanged("TitrePage");
            }
        }


        #region protected

        /// <summary>
        /// Only "Transport", "LPP", "Cotation", "CGU" and "Parameters" change the icons and
        /// MainColor; any other name keeps the current ones. The bar styling after the switch runs
        /// in every case. For example, "LPP" sets MainColor, which reaches the top bar through the
        /// setter, and then the navigation bar gets a white background with that color as its text
        /// color.
        /// </summary>
        protected void InitColorsFromCategoryName(string categoryName)
        {
            switch (categoryName)
            {
                case "Transport":
                    this.icone = "ZalbeVel.Core.Images.CrossWhite.png";
                    this.flecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
                    this.MainColor = Color.FromHex("#8d6ec8");
                    break;

                case "LPP":
                    this.icone = "ZalbeVel.Core.Images.CrossWhite.png";
                    this.flecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
                    this.MainColor = Color.FromHex("#e48222");
                    break;

                case "Cotation":
                    this.icone = "ZalbeVel.Core.Images.CrossWhite.png";
                    this.flecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
                    this.MainColor = Color.FromHex("#3f72af");
                    break;

                case "CGU":
                    this.icone = "ZalbeVel.Core.Images.CrossWhite.png";
                    this.flecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
                    this.MainColor = Color.FromHex("#3498db");
                    break;

                case "Parameters":
                    this.icone = "ZalbeVel.Core.Images.CrossWhite.png";
                    this.flecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
                    this.MainColor = Color.FromHex("#3498db");
                    break;
            }
            SetNavBackgroundColor(Color.White);
            SetNavTextColor(MainColor);
            ClearNavTextBackButton();
        }

        /// <summary>
        /// Same bar styling as InitColorsFromCategoryName, for a page that has already set
        /// MainColor itself.
        /// </summary>
        protected void InitColorsFromMainColor()
        {
            SetNavBackgroundColor(Color.White);
            SetNavTextColor(MainColor);
            ClearNavTextBackButton();
        }

        /// <summary>
        /// These helpers assume Application.Current.MainPage is a NavigationPage; otherwise the as
        /// cast yields null and the assignment throws NullReferenceException. The string overloads
        /// parse the hex text with Color.FromHex.
        /// </summary>
        protected void SetNavBackgroundColor(string colorHex)
        {
            NavigationPage nav = (Xamarin.Forms.Application.Current.MainPage as NavigationPage);
            nav.BarBackgroundColor = Color.FromHex(colorHex);
        }

        protected void SetNavBackgroundColor(Color color)
        {
            NavigationPage nav = (Xamarin.Forms.Application.Current.MainPage as NavigationPage);
            nav.BarBackgroundColor = color;
        }

        protected void SetNavTextColor(string colorHex)
        {
            NavigationPage nav = (Xamarin.Forms.Application.Current.MainPage as NavigationPage);
            nav.BarTextColor = Color.FromHex(colorHex);
        }

        protected void SetNavTextColor(Color color)
        {
            NavigationPage nav = (Xamarin.Forms.Application.Current.MainPage as NavigationPage);
            nav.BarTextColor = color;
        }

        /// <summary>
        /// Both statements set the main page's attached BackButtonTitle property to an empty
        /// string; like the color helpers, this needs MainPage to be a NavigationPage.
        /// </summary>
        protected void ClearNavTextBackButton()
        {
            NavigationPage np = (Xamarin.Forms.Application.Current.MainPage as NavigationPage);
            np.SetValue(NavigationPage.BackButtonTitleProperty, "");
            NavigationPage.SetBackButtonTitle(Xamarin.Forms.Application.Current.MainPage, "");
        }

        protected void GoToCarouselPageAsync(bool parameter)
        {
            this.internalNavService.GoToCarouselPageAsync(parameter);
        }

        protected void GoSettingsPage()
        {
            this.internalNavService.GoSettingsPage();
        }

        protected void GoCGUPage()
        {
            this.internalNavService.GoCGUPage();
        }

        protected void GoChangePostalCodePage()
        {
            this.internalNavService.GoChangePostalCode();
        }

        protected void GoPreviousPage()
        {
            this.internalNavService.GoPreviousPage();
        }

        protected void GoToAboutPage()
        {
            this.internalNavService.GoAboutPage();
        }

        protected void GoDesignTestPage()
        {
            this.internalNavService.GoDesignTestPage();
        }

        protected void GoDesignDynamicSandBoxPage()
        {
            this.internalNavService.GoDesignDynamicSandBoxPage();
        }

        /// <summary>
        /// new Uri throws for a null or malformed link before Launcher is called, and that
        /// exception reaches the awaiting caller.
        /// </summary>
        protected async Task OpenWebLinkAsync(string link)
        {
            await Launcher.OpenAsync(new Uri(link));
        }
        #endregion protected
    }
}
