/*
 * Shows a measurement result reached from an earlier question screen. Prepare extracts the
 * ResultMeasure from the incoming navigation object, and Initialize, which MvvmCross runs
 * afterwards, copies its title, items, description and button text into bindable properties. For
 * deep paths under an "Infections" section it also fills a shortened breadcrumb trail. The
 * commands go home, move to the measure's next content after pushing a breadcrumb, or open the PDF
 * held by ContextService.
 */
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;


namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateResultMeasureViewModel : PageViewModel
    {
        /// <summary>
        /// The measure on display. Only Prepare assigns it, and both Initialize and CommandGoNext
        /// dereference it.
        /// </summary>
        private ResultMeasure _parameter;

        private IPDFReaderService _pdfService;

        public TemplateResultMeasureViewModel()
        {
            // IPDFReaderService must already be registered in the MvvmCross container when this
            // constructor runs.
            _pdfService = MvvmCross.Mvx.IoCProvider.Resolve<IPDFReaderService>();
        }

        private string _breadCrumbs;
        public string BreadCrumbs { get { return _breadCrumbs; } set { _breadCrumbs = value; RaisePropertyChanged("BreadCrumbs"); } }

        private string _title;
        public string Title { get { return _title; } set { _title = value; RaisePropertyChanged("Title"); } }

        private string _resultText;
        public string ResultText { get { return _resultText; } set { _resultText = value; RaisePropertyChanged("ResultText"); } }

        private List<ResultItem> _items;
        public List<ResultItem> Items { get { return _items; } set { _items = value; RaisePropertyChanged("Items"); } }

        private string _description;
        public string Description { get { return _description; } set { _description = value; RaisePropertyChanged("Description"); } }

        private string _nextContentButtonText;
        public string NextContentButtonText { get { return _nextContentButtonText; } set { _nextContentButtonText = value; RaisePropertyChanged("NextContentButtonText"); } }

        private string _pdf;
        public string PDF { get { return _pdf; } set { _pdf = value; RaisePropertyChanged("PDF"); } }

        public ICommand CommandInitialMenu
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // A fresh command is built on every read. The statistic receives
                    // typeof(string), the type of the "End" literal, not the word itself.
                    statisticsService.SendStat("End".GetType());
                    GoHomePage();
                });
            }
        }

        public ICommand CommandGoNext
        {
            get
            {
                return new MvxCommand(() => {
                    try
                    {
                        // The breadcrumb is added before GoToNextScreen, which is handed the
                        // measure rather than its NextContent. Unlike the card screen, no extra
                        // statistics are sent here. Exceptions are only traced.
                        if (_parameter.NextContent != null)
                        {
                            ContextService.AddLevelBreadCrumbs(NextContentButtonText);

                            GoToNextScreen(_parameter);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace("Exception :" + ex);
                    }
                });
            }
        }


        public ICommand CommandOpenPDF
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("Ouverture du PDF");
                    statisticsService.SendStat(typeof(Result));
                    // The link comes from ContextService at tap time, independent of the PDF
                    // property.
                    _pdfService.OpenFile(ContextService.PDFRessource.Link);
                });
            }
        }


        public override async Task Initialize()
        {
            await base.Initialize();

            TitrePage = ContextService.GetPageTitle();
            Items = _parameter.Items;
            ResultText = "Résultat";

            // One or no item keeps "Résultat"; two or more switch to the counted plural, such as
            // "2 résultats".
            if (Items.Count > 1)
            {
                ResultText = string.Format("{0} résultats", Items.Count);
            }

            // The trail is filled only when the second-level title starts with "Infections" and
            // more than four breadcrumb levels exist. In every other case BreadCrumbs keeps its
            // previous value, which is null on first display.
            if (ContextService.TitleSecondLevel.StartsWith("Infections") && ContextService.getBreadCrumbsSize() > 4)
            {
                BreadCrumbs = ContextService.showBreadCrumbsFromFourthLevel();
            }
            Title = _parameter.Title;
            Description = _parameter.Description;
            PDF = ContextService.PDFRessource?.Link;

            NextContentButtonText = _parameter.NextContentButtonText;
        }

        public override void Prepare(object param)
        {

            // Branches compare the exact runtime type, so subclasses of the listed types match
            // none of them and _parameter is left untouched. Each branch casts the relevant
            // next-content property to ResultMeasure.
            Type objectType = param.GetType();
            if (objectType == typeof(Choice))
            {
                Choice c = param as Choice;
                _parameter = (ResultMeasure)c.ChoiceContent;
            }
            else if (objectType == typeof(IconChoice))
            {
                IconChoice c = param as IconChoice;
                _parameter = (ResultMeasure)c.ChoiceContent;
            }
            else if (objectType == typeof(YesNoQuestion))
            {
                YesNoQuestion y = param as YesNoQuestion;
                // Takes the yes content when it is non-null and falls back to the no content
                // otherwise; a non-measure value in the chosen property makes the cast throw.
                _parameter = y.NextYesContent != null ? (ResultMeasure)y.NextYesContent : (ResultMeasure)y.NextNoContent;
            }
            else if (objectType == typeof(PickerQuestion))
            {
                PickerQuestion p = param as PickerQuestion;
                // Unlike the direct casts elsewhere, as gives null when the picker's next content
                // is not a ResultMeasure.
                _parameter = p.PickerNextContent as ResultMeasure;
            }
            else if (objectType == typeof(MessageContent))
            {
                MessageContent m = param as MessageContent;
                _parameter = (ResultMeasure)m.NextContent;
            }
            else if (objectType == typeof(Memo))
            {
                Memo m = param as Memo;
                _parameter = (ResultMeasure)m.Content;
            }
            else if (objectType == typeof(Calculator))
            {
                // A calculator with null next content leaves _parameter unchanged, and the
                // CalculOutput branch follows the same rule.
                if (((Calculator)param).NextContent != null)
                {
                    Calculator c = param as Calculator;
                    _parameter = (ResultMeasure)c.NextContent;
                }
            }
            else if (objectType == typeof(CalculOutput))
            {
                if (((CalculOutput)param).NextContent != null)
                {
                    CalculOutput c = param as CalculOutput;
                    _parameter = (ResultMeasure)c.NextContent;
                }
            }
        }
    }
}
