/*
 * Routes the app's screens through MvvmCross navigation, and for the content tree it picks a
 * template view model from the runtime type of the entity passed in. All collaborators are
 * resolved from the IoC container at construction. The only mutable state is navigationCleared,
 * which ClearNav sets after its first push so that later Home requests pop to root instead of
 * pushing. GoNextScreen hands entities to NavigateNextScreen, which branches on the entity type
 * and sometimes recurses. SelectViewModel then maps the next content's type to a view model,
 * usually passing the owning entity as the parameter. Back and pop-to-root go through the main
 * page's Xamarin.Forms INavigation and are animated only on Android.
 */
using System;
using System.Linq;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.ViewModels;
using ZalbeVel.Core.ViewModels.CarouselMetformine;
using ZalbeVel.Core.ViewModels.CGU;
using ZalbeVel.Core.ViewModels.Parameters;
using ZalbeVel.Core.ViewModels.Settings;
using ZalbeVel.Core.ViewModels.Template;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Forms;

namespace ZalbeVel.Core.Services
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Stays false until ClearNav first pushes a page. Example: the first GoHomePage pushes
        /// Home and sets it, and a second GoHomePage then pops to root.
        /// </summary>
        bool navigationCleared = false;
        IDataService _dataService;
        IContextService _contextService;
        IStatisticsService _statisticsService;
        IMockService _mockService;

        readonly IMvxNavigationService mvxNavigationService;

        /// <summary>
        /// Every dependency must be registered in Mvx.IoCProvider before this service is
        /// constructed.
        /// </summary>
        public NavigationService()
        {
            _dataService = MvvmCross.Mvx.IoCProvider.Resolve<IDataService>();
            _contextService = MvvmCross.Mvx.IoCProvider.Resolve<IContextService>();
            _statisticsService = MvvmCross.Mvx.IoCProvider.Resolve<IStatisticsService>();
            _mockService = MvvmCross.Mvx.IoCProvider.Resolve<IMockService>();
            mvxNavigationService = MvvmCross.Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }

        /// <summary>
        /// Both branches push Settings: once the flag is set, ClearNav takes its push branch for
        /// any type other than HomeViewModel and leaves the flag true.
        /// </summary>
        public void GoSettingsPage()
        {
            if (!navigationCleared)
            {
                mvxNavigationService.Navigate<SettingsViewModel>();
            }
            else
            {
                ClearNav<SettingsViewModel>();
            }
        }

        public void GoHomePage()
        {
            ClearNav<HomeViewModel>();
        }

        /// <summary>
        /// The bool is passed as the object parameter of the carousel view model, and the returned
        /// task completes when MvvmCross navigation finishes.
        /// </summary>
        public async System.Threading.Tasks.Task GoToCarouselPageAsync(bool parameter)
        {
            await mvxNavigationService.Navigate<StartupCarouselViewModel, object>(parameter);
        }

        public void GoContacts()
        {
            Navigate<ContactsViewModel>();
        }

        public void GoToWeightEstimationPage()
        {
            Navigate<WeightEstimationViewModel>();
        }

        /// <summary>
        /// Starts content routing from the mock service's category, so NavigateNextScreen's
        /// category rules apply (one memo plus a "cotation" first-level title leads to
        /// YesNoRefreshViewModel).
        /// </summary>
        public void GoCotationPage()
        {
            GoNextScreen(_mockService.GetCotationCategory());
        }

        public void GoParameterPage()
        {
            Navigate<ParameterViewModel>();
        }

        public void GoCGUPage()
        {
            mvxNavigationService.Navigate<CGUViewModel>();
        }

        public void GoChangePostalCode()
        {
            mvxNavigationService.Navigate<ChangePostalCodeViewModel>();
        }

        /// <summary>
        /// Pops the main page's stack directly rather than through MvvmCross. The PopAsync task is
        /// not awaited, so the method returns before the pop ends.
        /// </summary>
        public void GoPreviousPage()
        {
            var animated = false;

            if (Device.RuntimePlatform == Device.Android)
            {
                animated = true;
            }

            MainNav().PopAsync(animated);
        }

        public void GoDesignTestPage()
        {
            mvxNavigationService.Navigate<DesignTestsViewModel>();
        }

        public void GoDesignDynamicSandBoxPage()
        {
            mvxNavigationService.Navigate<DynamicSandBoxViewModel>();
        }

        public void GoAboutPage()
        {
            mvxNavigationService.Navigate<AboutViewModel>();
        }

        public void GoDoseMetMaxPage()
        {
            mvxNavigationService.Navigate<DoseMaxMetformineViewModel>();
        }

        public void GoTolMetPage()
        {
            mvxNavigationService.Navigate<ToleranceMetformineViewModel>();
        }

        public void GoStopMetPage()
        {
            mvxNavigationService.Navigate<StopMetformineViewModel>();
        }

        /// <summary>
        /// Pops to root only when the flag is already set and the target is HomeViewModel. In every
        /// other case it pushes TViewModel and sets the flag, so the first
        /// ClearNav&lt;HomeViewModel&gt; pushes Home and later ones pop back to it.
        /// </summary>
        public void ClearNav<TViewModel>()
        {
            if (navigationCleared && typeof(TViewModel) == typeof(HomeViewModel))
            {
                var animated = false;

                if (Device.RuntimePlatform == Device.Android)
                {
                    animated = true;
                }

                MainNav().PopToRootAsync(animated);
            }
            else
            {
                Navigate<TViewModel>();
                // Navigate is async void, so the flag is set before the navigation completes.
                navigationCleared = true;
            }
        }

        /// <summary>
        /// An exception from routing reaches the caller.
        /// </summary>
        public void GoNextScreen(object param)
        {
            try
            {
                NavigateNextScreen(param);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Navigation by type; the navigation is awaited, so its failure is raised on the UI
        /// thread instead of being lost.
        /// </summary>
        public async void Navigate<TViewModel>()
        {
            try
            {
                await mvxNavigationService.Navigate(typeof(TViewModel));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Requires Application.Current.MainPage to be set, and its INavigation stack is the one
        /// popped here.
        /// </summary>
        Xamarin.Forms.INavigation MainNav()
        {
            return Xamarin.Forms.Application.Current.MainPage.Navigation;
        }

        /// <summary>
        /// The first matching type check wins, so order matters for entities that derive from more
        /// than one of these types. A param that matches no branch causes no navigation.
        /// </summary>
        private void NavigateNextScreen(object param)
        {
            try
            {
                if (param is Category category)
                {
                    var m = category.Memos;
                    // Exact type check, so a Memos collection of any other type, including a
                    // List<Memo> subclass, produces no navigation.
                    if (m.GetType() == typeof(System.Collections.Generic.List<Memo>))
                    {
                        // Example: with one memo and first-level title "Cotation", the memo goes
                        // to YesNoRefreshViewModel. With one memo and any other title, the memo's
                        // name is added to the breadcrumbs and the memo is routed through the Memo
                        // branch.
                        if (m.Count == 1 && _contextService.TitleFirstLevel.ToLower() == "cotation")
                        {
                            mvxNavigationService.Navigate<YesNoRefreshViewModel, object>(m.First());
                        }
                        else if (m.Count == 1)
                        {
                            var memo = m.First();
                            _contextService.AddLevelBreadCrumbs(memo.Name);
                            NavigateNextScreen(memo);
                        }
                        else if (_contextService.TitleFirstLevel.ToLower() == "arrêt de travail")
                        {
                            mvxNavigationService.Navigate<AtListFavorisViewModel, object>(category);
                        }
                        else
                        {
                            mvxNavigationService.Navigate<TemplateListViewModel, object>(category);
                        }
                    }
                }
                else if (param is Memo memo)
                {
                    // PDFRessource is rewritten on every memo and set to null when the memo has no
                    // PDF, so a previous memo's file does not carry over.
                    if (memo.PdfFileSource != null)
                    {
                        _contextService.PDFRessource = memo.PdfFileSource;
                    }
                    else
                    {
                        _contextService.PDFRessource = null;
                    }

                    SelectViewModel(memo.Content, param);
                }
                else if (param is IconChoice icon)
                {
                    SelectViewModel(icon.ChoiceContent, param);
                }
                else if (param is Choice pickerChoice)
                {
                    SelectViewModel(pickerChoice.ChoiceContent, param);
                }
                else if (param is YesNoQuestion yesNoQuestion)
                {
                    // The Yes content wins, and the No content is used only when NextYesContent is
                    // null.
                    Content yesNoQuestionNextContent = yesNoQuestion.NextYesContent != null ? yesNoQuestion.NextYesContent : yesNoQuestion.NextNoContent;

                    // Exact type check: subclasses of MultipleQuestion skip the special case and
                    // go straight to SelectViewModel.
                    if (yesNoQuestionNextContent.GetType() == typeof(MultipleQuestion))
                    {
                        if ((yesNoQuestionNextContent as MultipleQuestion).Questions?.Count == 1)
                        {
                            var question = (yesNoQuestionNextContent as MultipleQuestion).Questions.First();
                            // Only a single question whose description contains this phrase opens
                            // department validation, with the YesNoQuestion as parameter. Other
                            // single questions reach SelectViewModel, which picks
                            // TemplateIndicationsQuestionViewModel.
                            if (question.Description != null && question.Description.Contains("lieu d'exercice principal"))
                            {
                                mvxNavigationService.Navigate<TemplateValidateDeptViewModel, object>(yesNoQuestion);
                            }
                            else
                            {
                                SelectViewModel(yesNoQuestionNextContent, param);
                            }
                        }

                        else
                        {
                            SelectViewModel(yesNoQuestionNextContent, param);
                        }
                    }
                    else
                    {
                        SelectViewModel(yesNoQuestionNextContent, param);
                    }
                }
                else if (param is MessageContent messageContent)
                {
                    Content nextContent = messageContent.NextContent;

                    // The next content must be exactly MultipleChoice with "spécialité" in its
                    // title to open the template list with the message. Otherwise the next
                    // content's type decides.
                    if (nextContent.GetType() == typeof(MultipleChoice) && nextContent.Title.Contains("spécialité"))
                    {
                        mvxNavigationService.Navigate<TemplateListViewModel, object>(messageContent);
                    }
                    else
                    {
                        SelectViewModel(nextContent, param);
                    }

                }
                else if (param is MessageList messageList)
                {
                    SelectViewModel(messageList.NextContent, param);

                }

                else if (param is PickerQuestion pickerQuestion)
                {
                    SelectViewModel(pickerQuestion.PickerNextContent, param);

                }
                else if (param is Information)
                {

                    // The entity is passed as its own content, so SelectViewModel maps it to
                    // TemplateInfoViewModel.
                    SelectViewModel(param, param);


                }

                else if (param is Result resultElement)
                {

                    // string.Equals is ordinal and case-sensitive, so only exactly "Eligibilite"
                    // opens the template list.
                    if (resultElement.Description != null && resultElement.Description.Equals("Eligibilite"))
                    {
                        mvxNavigationService.Navigate<TemplateListViewModel, object>(resultElement);
                    }
                    else
                    {
                        SelectViewModel(resultElement.NextContent, param);
                    }

                }

                else if (param is MultipleCollapse collapseElement)
                {
                    SelectViewModel(collapseElement.NextContent, param);

                }

                else if (param is Calculator calc)
                {
                    // A Calculator or CalculOutput with no NextContent leaves the current screen
                    // in place.
                    if (calc.NextContent != null)
                        SelectViewModel(calc.NextContent, param);
                }
                else if (param is CalculOutput outputCalc)
                {
                    if (outputCalc.NextContent != null)
                        SelectViewModel(outputCalc.NextContent, param);
                }
                else if (param is IntroMessage msg)
                {
                    SelectViewModel(msg.NextContent, param);
                }


            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The first matching type wins. The target usually receives parentEntity, the entity that
        /// owns the content, not the content itself. Information passes the content, and Carousel
        /// passes nothing. Null or unmatched content navigates nowhere.
        /// </summary>
        private void SelectViewModel(object content, object parentEntity)
        {
            if (content is MultipleChoice multipleChoiceContent)
            {
                // First() throws on an empty Choices list, and a null Choices gives a null choice,
                // which falls through to the button list.
                var choice = multipleChoiceContent.Choices?.First();
                // Precedence: a DefaultChoice opens the check list even when the first choice is
                // an IconChoice, and the square buttons need an IconChoice first with no
                // DefaultChoice.
                if (multipleChoiceContent.DefaultChoice != null)
                {
                    mvxNavigationService.Navigate<TemplateCheckListViewModel, object>(parentEntity);
                    return;
                }

                if (choice is IconChoice)
                {
                    mvxNavigationService.Navigate<TemplateSquareBtnViewModel, object>(parentEntity);
                    return;
                }


                mvxNavigationService.Navigate<TemplateBtnListViewModel, object>(parentEntity);
                return;
            }

            if (content is ResultMessage)
            {
                mvxNavigationService.Navigate<TemplateResultMessageViewModel, object>(parentEntity);
                return;
            }

            if (content is Models.Entities.Results.ResultSideBySide)
            {
                mvxNavigationService.Navigate<TemplateResultSideBySideViewModel, object>(parentEntity);
                return;
            }
            if (content is ResultCard)
            {
                mvxNavigationService.Navigate<TemplateResultCardViewModel, object>(parentEntity);
                return;
            }
            if (content is ResultMeasure)
            {
                mvxNavigationService.Navigate<TemplateResultMeasureViewModel, object>(parentEntity);
                return;
            }

            if (content is MultipleQuestion multipleQTContent)
            {
                // Exactly one question opens the indications screen. Zero, several or null
                // Questions open the question list.
                if (multipleQTContent.Questions?.Count == 1)
                {
                    mvxNavigationService.Navigate<TemplateIndicationsQuestionViewModel, object>(parentEntity);

                }
                else
                {
                    mvxNavigationService.Navigate<TemplateQuestionListViewModel, object>(parentEntity);
                }
                return;
            }

            if (content is MultipleCollapse)
            {
                mvxNavigationService.Navigate<TemplateCollapseViewModel, object>(parentEntity);
                return;
            }

            if (content is MessageContent)
            {
                mvxNavigationService.Navigate<TemplateMessageViewModel, object>(parentEntity);
                return;
            }

            if (content is IntroMessage)
            {
                mvxNavigationService.Navigate<TemplateIntroMessageViewModel, object>(parentEntity);
                return;
            }

            if (content is MessageList)
            {
                mvxNavigationService.Navigate<TemplateMessageListViewModel, object>(parentEntity);
                return;
            }

            if (content is SliderObject)
            {
                mvxNavigationService.Navigate<TemplateSliderViewModel, object>(parentEntity);
                return;
            }

            if (content is Calculator)
            {
                mvxNavigationService.Navigate<CalculatriceAMViewModel, object>(parentEntity);
                return;
            }

            if (content is CalculOutput)
            {
                mvxNavigationService.Navigate<CalculOutputAMViewModel, object>(parentEntity);
                return;
            }

            if (content is Information)
            {
                mvxNavigationService.Navigate<TemplateInfoViewModel, object>(content);
                return;
            }
            if (content is Carousel)
            {
                mvxNavigationService.Navigate<CarouselMetformineViewModel>();
                return;
            }

        }
    }
}
