/*
 * Drives the home screen. Initialize fills the news pop-up texts and the page title, builds
 * CategoriesHomeDictionary mapping each visible category label to its embedded image resource, and
 * hides the top bar's arrow and cross. Each time the view appears, it reloads the illustration and
 * home theme, clears ContextService.PDFRessource, selects the memo entry in the menu bar and
 * starts a background check for a newer app version. Tapping a category runs GoToCategorieCommand,
 * which turns the label into a Category from the mock service, resets context, theme and
 * statistics for it, then navigates with that Category as the parameter.
 */
using ZalbeVel.Core.Services;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using MvvmCross;
using ZalbeVel.Core.Models.Entities;
using Plugin.LatestVersion;

namespace ZalbeVel.Core.ViewModels
{
    public class HomeViewModel : PageViewModel
    {
        /// <summary>
        /// Embedded resource names for the home buttons; UpdateListCategories pairs each one with
        /// its label.
        /// </summary>
        private const string BTN_AT_HOME_IMAGE = "ZalbeVel.Core.Images.Home_AT.png";
        private const string BTN_TRANSPORT_HOME_IMAGE = "ZalbeVel.Core.Images.Home_Transport.png";
        private const string BTN_LPP_HOME_IMAGE = "ZalbeVel.Core.Images.Home_LPP.png";
        private const string BTN_MEDICAMENTS_HOME_IMAGE = "ZalbeVel.Core.Images.Home_Antibiotherapie.png";
        private const string BTN_IMAGERIE_HOME_IMAGE = "ZalbeVel.Core.Images.Home_IM.png";
        private const string BTN_CNO_HOME_IMAGE = "ZalbeVel.Core.Images.Home_CNO.png";
        private const string BTN_ASSIST_HOME_IMAGE = "ZalbeVel.Core.Images.Home_AM.png";
        private const string BTN_LOMBALGIE_HOME_IMAGE = "ZalbeVel.Core.Images.Home_Lombalgie.png";
        private const string BTN_PARCOURS_HOME_IMAGE = "ZalbeVel.Core.Images.Home_Parcours.png";
        #region variables
        /// <summary>
        /// Source of the Category objects that GoToCategorieCommand builds; resolved once in the
        /// constructor.
        /// </summary>
        private readonly IMockService _mockService;
        private const string MyCurrentNews = "AssistMed";
        private string _popUpText;
        #endregion variables
        /// <summary>
        /// Keys are the labels the view shows and passes back to GoToCategorieCommand, so each key
        /// must match a case in that command's switch exactly, accents included.
        /// </summary>
        public Dictionary<string, string> CategoriesHomeDictionary { get; set; }

        private string _pathIlluHome;
        public string PathIlluHome
        {
            get { return _pathIlluHome; }
            set
            {
                _pathIlluHome = value;
                RaisePropertyChanged(() => PathIlluHome);
            }
        }

        #region properties
        public string PopUpText
        {
            get { return _popUpText; }
            set
            {
                _popUpText = value;
                RaisePropertyChanged("PopUpText");
            }
        }

        private Color _popUpColor;
        public Color PopUpColor
        {
            get { return _popUpColor; }
            set
            {
                _popUpColor = value;
                RaisePropertyChanged("PopUpColor");
            }
        }

        private string _btnText;
        public string BtnText
        {
            get { return _btnText; }
            set
            {
                _btnText = value;
                RaisePropertyChanged("BtnText");
            }
        }

        private string _stopShow;
        public string StopShow
        {
            get { return _stopShow; }
            set
            {
                _stopShow = value;
                RaisePropertyChanged("StopShow");
            }
        }

        private bool _showNews;
        public bool ShowNews
        {
            get { return _showNews; }
            set
            {
                _showNews = value;
                RaisePropertyChanged("ShowNews");
            }
        }

        private string _currentNews;
        public string CurrentNews
        {
            get { return _currentNews; }
            set
            {
                _currentNews = value;
                RaisePropertyChanged("CurrentNews");

            }
        }
        #endregion
        public HomeViewModel()
        {
            this._mockService = Mvx.IoCProvider.Resolve<IMockService>();
        }

        /// <summary>
        /// base.Initialize runs first; the TitrePage set here is also pushed into
        /// TopNavBarViewModel.PageName by PageViewModel's setter.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            this.CurrentNews = MyCurrentNews;
            this.ShowNews = false;
            this.PopUpText = "Aide financière au recrutement d'un assistant médical";
            this.PopUpColor = Color.FromHex("#44679f");
            this.BtnText = "ACCÉDER";
            this.StopShow = "Ne plus montrer";
            this.TitrePage = "Seldeza Mémo";
            UpdateListCategories();
            TopNavBarViewModel.IsArrowVisible = false; // We dont need back button here
            TopNavBarViewModel.IsCrossVisible = false;
        }

        private void UpdateListCategories()
        {
            // The dictionary is replaced rather than edited, and this auto-property raises no
            // change notification, so a view already bound to it would not see a later
            // replacement.
            this.CategoriesHomeDictionary = new Dictionary<string, string>()
            {
                { "Assistants médicaux", BTN_ASSIST_HOME_IMAGE },
                { "Parcours de soins", BTN_PARCOURS_HOME_IMAGE },
                { "Arrêt de travail", BTN_AT_HOME_IMAGE },
                { "Lombalgie commune", BTN_LOMBALGIE_HOME_IMAGE },
                { "Médicaments", BTN_MEDICAMENTS_HOME_IMAGE },
                { "Dispositifs médicaux", BTN_LPP_HOME_IMAGE },
                { "Imagerie", BTN_IMAGERIE_HOME_IMAGE },
                { "Compléments nutritionnels oraux", BTN_CNO_HOME_IMAGE },
                { "Transport", BTN_TRANSPORT_HOME_IMAGE }
            };
        }

        /// <summary>
        /// Runs on every appearance, so coming back from a category restores the home illustration
        /// and theme and drops any PDF resource kept in the context; LatestAsync is not awaited and
        /// finishes in the background.
        /// </summary>
        public override void ViewAppearing()
        {
            PathIlluHome = StyleService.GetIcon("HomeIllu");
            StyleService.InitHomeTheme();
            ContextService.PDFRessource = null;
            MenuNavBarViewModel.SelectMemo();
            LatestAsync();
        }
        /// <summary>
        /// Each read of this getter builds a new MvxCommand.
        /// </summary>
        public ICommand GoToCategorieCommand
        {
            get
            {
                return new MvxCommand<string>((string stringCat) =>
                {
                    this.Trace("GoTo" + stringCat + "Command called");
                    // First , we build the category
                    Category c = null;
                    // For example, the label "Imagerie" yields GetIMCategory(). A label that is
                    // not in the switch leaves c null, and InitServices then throws when it reads
                    // category.ShortName.
                    switch (stringCat)
                    {
                        case "Arrêt de travail":
                            c = this._mockService.GetATCategory();
                            break;
                        case "Transport":
                            c = this._mockService.GetTransportCategory();
                            break;
                        case "Dispositifs médicaux":
                            c = this._mockService.GetLPPCategory();
                            break;
                        case "Médicaments":
                            c = this._mockService.GetMedicamentsCategory();
                            break;
                        case "Imagerie":
                            c = this._mockService.GetIMCategory();
                            break;
                        case "Compléments nutritionnels oraux":
                            c = this._mockService.GetCNOCategory();
                            break;
                        case "Assistants médicaux":
                            c = this._mockService.GetAssistCategory();
                            break;
                        case "Lombalgie commune":
                            c = this._mockService.GetLombalgieCategory();
                            break;
                        case "Parcours de soins":
                            c = this._mockService.GetParcoursCategory();
                            break;
                    }

                    // Then, we setting color theme
                    InitServices(c);
                    // Then , we start the next category page
                    GoToNextScreen(c);
                });
            }
        }

        /// <summary>
        /// Order matters here. The context is reset first, so the breadcrumb trail starts from this
        /// category's Name. The theme is then chosen by the category's ShortName, and initStat runs
        /// before the category's type is sent as a stat.
        /// </summary>
        private void InitServices(Category category)
        {
            ContextService.resetContextService();
            StyleService.InitThemeFromString(category.ShortName);
            ContextService.AddLevelBreadCrumbs(category.Name);

            statisticsService.initStat();
            statisticsService.SendStat(category.GetType());
        }

        /// <summary>
        /// async void lets ViewAppearing start it without waiting. Any exception from the
        /// connectivity check, the version lookup, the dialog or the store call is caught here,
        /// because an async void method has no task to carry it back to a caller.
        /// </summary>
        private async void LatestAsync()
        {
            try
            {
                // Without internet access, no version check or prompt happens.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    if (!(await CrossLatestVersion.Current.IsUsingLatestVersion()))
                    {
                        // DisplayAlert returns true when the user taps the accept button, here
                        // "Oui".
                        var response = await Application.Current.MainPage.DisplayAlert("Nouvelle Version", "Une nouvelle version d'seldeza Mémo est disponible, souhaitez vous mettre à jour l'application ?", "Oui", "Non");
                        if (response)
                        {
                            // On iOS the store call is given an app identifier; other platforms
                            // use the plugin's call without arguments.
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                await CrossLatestVersion.Current.OpenAppInStore("zalbevel");
                            }
                            else
                            {
                                await CrossLatestVersion.Current.OpenAppInStore();
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Trace(e.StackTrace);
            }
        }
    }
}
