/*
 * Shows a result message reached from an earlier question screen. Prepare pulls the ResultMessage
 * out of the incoming navigation object. Initialize, which MvvmCross runs afterwards, marks the
 * memo entry in the menu bar and copies the message's title, bold-formatted description, icon,
 * complements, optional information page and next content into bindable properties. The commands
 * open the PDF held by ContextService, open the information page, go home, or continue to the next
 * content, each navigation first pushing a breadcrumb.
 */
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;


namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateResultMessageViewModel : PageViewModel
    {
        /// <summary>
        /// The message on display. Prepare sets it, and Initialize copies its fields out;
        /// CommandGoNext passes it to GoToNextScreen.
        /// </summary>
        private ResultMessage _parameter;

        private IPDFReaderService _pdfService;

        public TemplateResultMessageViewModel()
        {
            _pdfService = MvvmCross.Mvx.IoCProvider.Resolve<IPDFReaderService>();
        }

        private string _breadCrumbs;
        public string BreadCrumbs { get { return _breadCrumbs; } set { _breadCrumbs = value; RaisePropertyChanged("BreadCrumbs"); } }

        private string _title;
        public string Title { get { return _title; } set { _title = value; RaisePropertyChanged("Title"); } }

        /// <summary>
        /// A FormattedString rather than plain text, because Initialize runs the raw description
        /// through StyleService.FormatBold with size 16 to build styled spans.
        /// </summary>
        private FormattedString _description;
        public FormattedString Description { get { return _description; } set { _description = value; RaisePropertyChanged("Description"); } }

        private string _imageLink;
        public string ImageLink { get { return _imageLink; } set { _imageLink = value; RaisePropertyChanged("ImageLink"); } }

        private string _msgDescription;
        public string MsgDescription { get { return _msgDescription; } set { _msgDescription = value; RaisePropertyChanged("MsgDescription"); } }

        private string _complement;
        public string Complement { get { return _complement; } set { _complement = value; RaisePropertyChanged("Complement"); } }

        private string _complement2;
        public string Complement2 { get { return _complement2; } set { _complement2 = value; RaisePropertyChanged("Complement2"); } }

        /// <summary>
        /// The optional information page. When it is null, InfoTapCommand does nothing.
        /// </summary>
        private Information _info;
        public Information Info { get { return _info; } set { _info = value; RaisePropertyChanged("Info"); } }

        /// <summary>
        /// A copy of the message's next content, taken in Initialize. CommandGoNext tests this copy
        /// rather than _parameter directly.
        /// </summary>
        private Content _nextContent;
        public Content NextContent { get { return _nextContent; } set { _nextContent = value; RaisePropertyChanged("NextContent"); } }

        private string _nextContentButtonText;
        public string NextContentButtonText { get { return _nextContentButtonText; } set { _nextContentButtonText = value; RaisePropertyChanged("NextContentButtonText"); } }

        private string _pdf;
        public string PDF { get { return _pdf; } set { _pdf = value; RaisePropertyChanged("PDF"); } }

        /// <summary>
        /// Fixed image height of 80, exposed for binding; nothing in this class changes it.
        /// </summary>
        public int HeightImage => 80;

        public ICommand CommandOpenPDF
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("Ouverture du PDF");
                    statisticsService.SendStat(typeof(Result));
                    _pdfService.OpenFile(ContextService.PDFRessource.Link);
                });
            }
        }

        /// <summary>
        /// The "Complément d'information" breadcrumb is pushed before navigating to the Info page
        /// itself. Failures are traced and swallowed.
        /// </summary>
        public ICommand InfoTapCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    try
                    {
                        if(Info != null)
                        {
                            ContextService.AddLevelBreadCrumbs("Complément d'information");

                            GoToNextScreen(Info);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace("Exception :" + ex);
                    }
                });
            }
        }

        public ICommand CommandInitialMenu
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The statistic is sent with typeof(string), because "End".GetType() returns
                    // the literal's type.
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
                        // Continues only when a next content exists. The breadcrumb uses the
                        // button text, and GoToNextScreen gets the message rather than
                        // NextContent.
                        if (NextContent != null)
                        {
                            ContextService.AddLevelBreadCrumbs(NextContentButtonText);
                            GoToNextScreen(_parameter);

                            // Extra end-of-procedure and second-level statistics are sent only
                            // when the first-level title is "assistants médicaux" and the button
                            // reads "objectifs", both compared in lower case.
                            if (ContextService.TitleFirstLevel.ToLower() == "assistants médicaux" && NextContentButtonText.ToLower() == "objectifs")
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

        public override void Prepare(object param)
        {
            // Only exact runtime types match, so subclasses of the listed types leave _parameter
            // unchanged. Each branch casts that type's next-content property to ResultMessage.
            Type objectType = param.GetType();
            if (objectType == typeof(Choice))
            {
                Choice c = param as Choice;
                _parameter = (ResultMessage)c.ChoiceContent;
            }
            else if (objectType == typeof(IconChoice))
            {
                IconChoice c = param as IconChoice;
                _parameter = (ResultMessage)c.ChoiceContent;
            }
            else if (objectType == typeof(YesNoQuestion))
            {
                YesNoQuestion y = param as YesNoQuestion;
                // Unlike the card and measure screens, the choice depends on the yes content's
                // type rather than on null. A yes content that is a ResultMessage is used;
                // anything else, including null, falls back to casting the no content.
                _parameter = y.NextYesContent is ResultMessage ? (ResultMessage)y.NextYesContent : (ResultMessage)y.NextNoContent;
            }
            else if (objectType == typeof(PickerQuestion))
            {
                PickerQuestion p = param as PickerQuestion;
                // as yields null when the picker's next content is not a ResultMessage, where the
                // other branches would throw.
                _parameter = p.PickerNextContent as ResultMessage;
            }
            else if (objectType == typeof(MessageContent))
            {
                MessageContent m = param as MessageContent;
                _parameter = (ResultMessage)m.NextContent;
            }
            else if (objectType == typeof(Memo))
            {
                Memo m = param as Memo;
                _parameter = (ResultMessage)m.Content;
            }
            else if (objectType == typeof(Calculator))
            {
                // A calculator or calculator output with no next content leaves _parameter as it
                // was.
                if (((Calculator)param).NextContent != null)
                {
                    Calculator c = param as Calculator;
                    _parameter = (ResultMessage)c.NextContent;
                }
            }
            else if (objectType == typeof(CalculOutput))
            {
                if (((CalculOutput)param).NextContent != null)
                {
                    CalculOutput c = param as CalculOutput;
                    _parameter = (ResultMessage)c.NextContent;
                }
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Highlights the memo entry in the navigation bar whenever this screen initializes.
            menuNavBarViewModel.SelectMemo();

            TitrePage = ContextService.GetPageTitle();

            // The shortened trail appears only under an "Infections" second-level title with more
            // than four breadcrumb levels; otherwise BreadCrumbs keeps its previous value.
            if (ContextService.TitleSecondLevel.StartsWith("Infections") && ContextService.getBreadCrumbsSize() > 4)
            {
                BreadCrumbs = ContextService.showBreadCrumbsFromFourthLevel();
            }
            Title = _parameter.Title;
            Description = StyleService.FormatBold(_parameter.Description,16);
            // The null-conditional lets a message without a Message block pass null to GetIcon and
            // leave MsgDescription null.
            ImageLink = StyleService.GetIcon(_parameter.Message?.Image);
            MsgDescription = _parameter.Message?.Description;
            Complement = _parameter.Complement;
            Complement2 = _parameter.Complement2;
            Info = _parameter.Information;

            NextContentButtonText = _parameter.NextContentButtonText;
            // Copied here so the next-content button and CommandGoNext can test it through the
            // bound property.
            NextContent = _parameter.NextContent;

            PDF = ContextService.PDFRessource?.Link;
        }
    }
}
