/*
 * Shows a result card reached from an earlier question screen. Prepare pulls the ResultCard out of
 * whatever navigation object was passed in. Initialize, which MvvmCross runs after Prepare, copies
 * the card's items, description and button text into bindable properties. The commands then act on
 * that stored card: going home, moving on to its next content while pushing a breadcrumb, or
 * opening the PDF held by ContextService. The page title and PDF link come from ContextService
 * rather than from the card.
 */
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;


namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateResultCardViewModel : PageViewModel
    {
        /// <summary>
        /// The card being shown. Only Prepare sets it, and Initialize and CommandGoNext read it, so
        /// both assume Prepare matched the parameter type.
        /// </summary>
        private ResultCard _parameter;

        private IPDFReaderService _pdfService;

        public TemplateResultCardViewModel()
        {
            // Resolved from the MvvmCross container at construction, so IPDFReaderService has to
            // be registered before this view model is created.
            _pdfService = MvvmCross.Mvx.IoCProvider.Resolve<IPDFReaderService>();
        }

        private string _description;
        public string Description { get { return _description; } set { _description = value; RaisePropertyChanged("Description"); } }

        private List<ResultItem> _items;
        public List<ResultItem> Items { get { return _items; } set { _items = value; RaisePropertyChanged("Items"); } }

        private string _resultText;
        public string ResultText { get { return _resultText; } set { _resultText = value; RaisePropertyChanged("ResultText"); } }

        private string _measure;
        public string Measure { get { return _measure; } set { _measure = value; RaisePropertyChanged("Measure"); } }

        private string _nextContentButtonText;
        public string NextContentButtonText { get { return _nextContentButtonText; } set { _nextContentButtonText = value; RaisePropertyChanged("NextContentButtonText"); } }

        private string _pdf;
        public string PDF { get { return _pdf; } set { _pdf = value; RaisePropertyChanged("PDF"); } }

        /// <summary>
        /// Each read of this property builds a new MvxCommand. The statistic is sent with
        /// typeof(string), since "End".GetType() yields the type of the literal rather than its
        /// text.
        /// </summary>
        public ICommand CommandInitialMenu
        {
            get
            {
                return new MvxCommand(() =>
                {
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
                        // Navigation happens only when the card has next content. The breadcrumb
                        // is pushed before GoToNextScreen, which receives the card itself rather
                        // than its NextContent. Any exception in this block is traced and
                        // swallowed, so the user stays on this screen.
                        if (_parameter.NextContent != null)
                        {
                            ContextService.AddLevelBreadCrumbs(NextContentButtonText);

                            GoToNextScreen(_parameter);

                            // The two extra statistics are sent only for the step whose
                            // first-level title is "assistants médicaux" and whose button reads
                            // "objectifs", both compared in lower case.
                            if(ContextService.TitleFirstLevel.ToLower() == "assistants médicaux" && NextContentButtonText.ToLower() == "objectifs")
                            {
                                statisticsService.SendStat(statisticsService.PatternEndProcedure + "Éligibilité");
                                statisticsService.SendStat(statisticsService.PatternSecondLevel + "Objectifs");
                            }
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
                    // The link is read from ContextService when the user taps, not from the PDF
                    // property filled in Initialize.
                    _pdfService.OpenFile(ContextService.PDFRessource.Link);
                });
            }
        }


        public override async Task Initialize()
        {
            await base.Initialize();
            TitrePage = ContextService.GetPageTitle();

            // Items must be non-null here. The heading stays singular for zero or one item and
            // turns plural above that; for example, three items give "3 résultats".
            Items = _parameter.Items;
            ResultText = "Résultat";

            if (Items.Count > 1)
            {
                ResultText = string.Format("{0} résultats", Items.Count);
            }

            Description = _parameter.Description;
            PDF = ContextService.PDFRessource?.Link;

            NextContentButtonText = _parameter.NextContentButtonText;
        }

        public override void Prepare(object param)
        {

            // Matching uses the exact runtime type, so an instance of a subclass of any listed
            // type falls through every branch and leaves _parameter unchanged. Each branch reads
            // the property holding that screen's next content and casts it to ResultCard. The
            // direct casts throw when that content is of another type, while the PickerQuestion
            // branch uses as and yields null instead.
            Type objectType = param.GetType();
            if (objectType == typeof(Choice))
            {
                Choice c = param as Choice;
                _parameter = (ResultCard) c.ChoiceContent;
            }
            else if (objectType == typeof(IconChoice))
            {
                IconChoice c = param as IconChoice;
                _parameter = (ResultCard)c.ChoiceContent;
            }
            else if (objectType == typeof(YesNoQuestion))
            {
                YesNoQuestion y = param as YesNoQuestion;
                // The yes content is used whenever it is non-null, and the no content only
                // otherwise.
                _parameter = y.NextYesContent != null ? (ResultCard)y.NextYesContent : (ResultCard)y.NextNoContent;
            }
            else if (objectType == typeof(PickerQuestion))
            {
                PickerQuestion p = param as PickerQuestion;
                _parameter = p.PickerNextContent as ResultCard;
            }
            else if (objectType == typeof(MessageContent))
            {
                MessageContent m = param as MessageContent;
                _parameter = (ResultCard)m.NextContent;
            }
            else if (objectType == typeof(Memo))
            {
                Memo m = param as Memo;
                _parameter = (ResultCard)m.Content;
            }else if(objectType == typeof(Calculator))
            {
                // A calculator with no next content leaves _parameter as it was instead of setting
                // it to null; the CalculOutput branch below does the same.
                if(((Calculator)param).NextContent != null)
                {
                    Calculator c = param as Calculator;
                    _parameter = (ResultCard)c.NextContent;
                }
            }
            else if (objectType == typeof(CalculOutput))
            {
                if(((CalculOutput)param).NextContent != null)
                {
                    CalculOutput c = param as CalculOutput;
                    _parameter = (ResultCard)c.NextContent;
                }
            }
        }
    }
}
