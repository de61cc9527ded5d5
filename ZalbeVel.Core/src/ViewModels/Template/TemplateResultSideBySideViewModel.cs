/*
 * Shows a result page built from a ResultSideBySide: a title, result rows, optional information
 * links, a code and a description. Prepare takes the ResultSideBySide out of a Choice or Memo.
 * Initialize copies it into bindable properties and, under the "cotation" top-level title, moves
 * the last row into Total. InfoTapCommand opens one of the two Information objects, chosen by a
 * string parameter. CommandInitialMenu returns home, and CommandGoNext records two statistics and
 * moves to a new ResultSideBySide built around content from the mock service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Models.Entities.Results;
using ZalbeVel.Core.Services;
using MvvmCross;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateResultSideBySideViewModel : PageViewModel
    {
        private ResultSideBySide _parameter;
        private string _title;
        private List<ResultItem> _items;
        private ResultItem _total;
        private string _resultText;

        private Information _info;
        private Information _cmlpInfo;
        private ResultComplement _code;
        private string _description;
        private string _continueButtonText;
        /// <summary>
        /// Resolved in the constructor; supplies the next content for CommandGoNext.
        /// </summary>
        private IMockService _mockService;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public List<ResultItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public ResultItem Total
        {
            get => _total;
            set
            {
                _total = value;
                RaisePropertyChanged(() => Total);
            }
        }

        public string ResultText
        {
            get => _resultText;
            set
            {
                _resultText = value;
                RaisePropertyChanged(() => ResultText);
            }
        }

        public Information Info
        {
            get => _info;
            set
            {
                _info = value;
                RaisePropertyChanged(() => Info);
            }
        }

        public Information CmplInfo
        {
            get => _cmlpInfo;
            set
            {
                _cmlpInfo = value;
                RaisePropertyChanged(() => CmplInfo);
            }
        }

        public ResultComplement Code
        {
            get => _code;
            set
            {
                _code = value;
                RaisePropertyChanged(() => Code);
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public string ContinueButtonText
        {
            get => _continueButtonText;
            set
            {
                _continueButtonText = value;
                RaisePropertyChanged(() => ContinueButtonText);
            }
        }

		#region Commands
		#region InfoCommand
		/// <summary>
		/// The command parameter picks the target: "info" opens Info and "cmpl" opens CmplInfo,
		/// both under the same breadcrumb label. Any other value, or a null target, does nothing.
		/// Exceptions from navigation are traced and swallowed.
		/// </summary>
		public ICommand InfoTapCommand
		{
			get
			{
				return
						new MvxCommand<string>((infoType) =>
						{
                            try
                            {
                                if (infoType == "info" && Info != null)
                                {
                                    ContextService.AddLevelBreadCrumbs("Complément d'information");
                                    GoToNextScreen(Info);
                                }
                                else if (infoType == "cmpl" && CmplInfo != null)
                                {
                                    ContextService.AddLevelBreadCrumbs("Complément d'information");
                                    GoToNextScreen(CmplInfo);
                                }

                            }
                            catch (Exception e)
                            {
                                Trace("Exception :" + e);
                            }

                        });
			}
		}
		#endregion

		#region CommandInitialMenu
		public ICommand CommandInitialMenu
		{
			get
			{
				return new MvxCommand(
						() =>
                        {
                            // The string type marks the end of the procedure, as on the other
                            // result pages: SendStat(Type) records its end-of-procedure label.
                            statisticsService.SendStat(typeof(string));
                            GoHomePage();
                        });
			}
		}
		#endregion

        #region CommandGoNext
        public ICommand CommandGoNext
        {
            get
            {
                return new MvxCommand(
                        () =>
                        {
                            // The steps run in order: a breadcrumb from the button text, a
                            // statistic built from PatternEndProcedure, one built from
                            // PatternSecondLevel, then navigation. The next screen does not come
                            // from _parameter; it is a new ResultSideBySide whose NextContent is
                            // whatever GetEligObj returns.
                            ContextService.AddLevelBreadCrumbs(ContinueButtonText);
                            statisticsService.SendStat(statisticsService.PatternEndProcedure + "Montants des aides");
                            statisticsService.SendStat(statisticsService.PatternSecondLevel + "Éligibilité");
                            GoToNextScreen(new ResultSideBySide() { Description = "Eligibilite", NextContent = _mockService.GetEligObj()});
                        });
            }
        }
        #endregion
        #endregion


        public TemplateResultSideBySideViewModel()
        {
            _mockService = Mvx.IoCProvider.Resolve<IMockService>();
        }

        /// <summary>
        /// Pattern matching also accepts subclasses of Choice and Memo. The explicit cast throws
        /// InvalidCastException when the content is another type, while null content gives null.
        /// Any other parameter leaves _parameter unchanged.
        /// </summary>
        public override void Prepare(object param)
        {
            if (param is Choice choice)
            {
                _parameter = (ResultSideBySide)choice.ChoiceContent;
            }
            else if (param is Memo memo)
            {
                _parameter = (ResultSideBySide) memo.Content;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            TitrePage = ContextService.GetPageTitle();
            Title = _parameter.Title;

            // By default Items is the same list object as _parameter.Items.
            Items = _parameter.Items;
            // The comparison is lowercased, so any casing of "cotation" matches. Example: four
            // items become three rows plus the fourth as Total. An empty list makes Last throw
            // InvalidOperationException.
            if (ContextService.TitleFirstLevel.ToLower() == "cotation")
            {
                Total = _parameter.Items.Last();
                // GetRange copies the first Count - 1 references into a separate list, so in this
                // branch Items no longer shares its list with _parameter.
                Items = new List<ResultItem>(_parameter.Items.GetRange(0, _parameter.Items.Count - 1));
            }
            Info = _parameter.Information;
            CmplInfo = _parameter.ComplementInformation;
            Code = _parameter.CodeInscrire;
            Description = _parameter.Description;
            ContinueButtonText = _parameter.NextContentButtonText;
        }


    }
}
