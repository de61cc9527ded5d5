/*
 * Shows a page of collapsible sections taken from a MultipleCollapse. Prepare extracts that
 * content from the navigation parameter. Initialize must run after Prepare: it copies the title
 * and texts into bindable properties and creates one ItemCollapseViewModel per entry. While the
 * page is visible it listens to the static ItemCollapseViewModel.OnItemChanged event and, given a
 * section title, passes the matching item to CollapseList.ReportItemChange. Two commands leave the
 * page: one records a statistic and goes home, the other hands MltpCollapse to the navigation
 * service.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Controls;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateCollapseViewModel : PageViewModel
    {
        /// <summary>
        /// Resolved in the constructor from the MvvmCross IoC container; only CommandInitialMenu
        /// uses it.
        /// </summary>
        private readonly IStatisticsService _statService;

        private MultipleCollapse _mltpCollapse;
        private CustomObservableCollection<ItemCollapseViewModel> _collapseList;

        private string _title;
        private string _additionalInfo;
        private string _description;

        private int _bottomSpacing;

        public MultipleCollapse MltpCollapse
        {
            get => _mltpCollapse;
            set
            {
                _mltpCollapse = value;
                RaisePropertyChanged(() => MltpCollapse);
            }
        }

        public CustomObservableCollection<ItemCollapseViewModel> CollapseList
        {
            get => _collapseList;
            set
            {
                _collapseList = value;
                RaisePropertyChanged(() => CollapseList);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string AdditionalInfo
        {
            get => _additionalInfo;
            set
            {
                _additionalInfo = value;
                RaisePropertyChanged(() => AdditionalInfo);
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

        public int BottomSpacing
        {
            get => _bottomSpacing;
            set
            {
                _bottomSpacing = value;
                RaisePropertyChanged(() => BottomSpacing);
            }
        }

		#region Commands
		#region CommandInitialMenu
		/// <summary>
		/// Sends the same typeof(string) statistic as the result pages before returning to the home
		/// page.
		/// </summary>
		public ICommand CommandInitialMenu
		{
			get
			{
				return new MvxCommand(
						() =>
                        {
                            _statService.SendStat(typeof(string));
                            GoHomePage();
                        });
			}
        }
		#endregion

        #region CommandGoNextScreen
        /// <summary>
        /// The breadcrumb is labelled with the content's button text and pushed before navigating;
        /// a null MltpCollapse throws here.
        /// </summary>
        public ICommand CommandGoNextScreen
        {
            get
            {
                return new MvxCommand(
                        () =>
                        {
                            ContextService.AddLevelBreadCrumbs(MltpCollapse.ButtonText);
                            internalNavService.GoNextScreen(MltpCollapse);
                        });
            }
        }
        #endregion
        #endregion
		#region Lifecycle
        public TemplateCollapseViewModel()
        {
			_statService = Mvx.IoCProvider.Resolve<IStatisticsService>();
		}

        /// <summary>
        /// Separate ifs rather than else-if, but each compares the exact runtime type, so at most
        /// one branch runs. An unlisted type leaves MltpCollapse unchanged; content of another type
        /// sets it to null.
        /// </summary>
        public override void Prepare(object parameter)
        {
            if (parameter.GetType() == typeof(Memo))
            {
                var memo = parameter as Memo;
                MltpCollapse = memo.Content as MultipleCollapse;
            }
			if (parameter.GetType() == typeof(Choice))
			{
				var choice = parameter as Choice;
				MltpCollapse = choice.ChoiceContent as MultipleCollapse;
			}
			if (parameter.GetType() == typeof(MultipleCollapse))
			{
				// A MultipleCollapse parameter yields its NextContent, not itself.
				MltpCollapse = (parameter as MultipleCollapse).NextContent as MultipleCollapse;
			}
            if (parameter.GetType() == typeof(YesNoQuestion))
            {
                var yesno = parameter as YesNoQuestion;
                // Yes branch first; the no branch is used only when NextYesContent is null.
                var content = yesno.NextYesContent != null ? yesno.NextYesContent : yesno.NextNoContent;
                MltpCollapse = content as MultipleCollapse;
            }
            if (parameter.GetType() == typeof(IntroMessage))
            {
                var introMessage = parameter as IntroMessage;
                MltpCollapse = introMessage.NextContent as MultipleCollapse;
            }
            if (parameter.GetType() == typeof(MessageContent))
            {
                var message = parameter as MessageContent;
                MltpCollapse = message.NextContent as MultipleCollapse;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            menuNavBarViewModel.SelectMemo();

			TitrePage = ContextService.GetPageTitle();

            BottomSpacing = 10;

            Title = MltpCollapse.Title;
            AdditionalInfo = MltpCollapse.AdditionalInformation;
            Description = MltpCollapse.Description;

            // A fresh collection on each initialization, so entries are never appended to an
            // earlier list.
            CollapseList = new CustomObservableCollection<ItemCollapseViewModel>();

            foreach (var Collapse in MltpCollapse.CollapseList)
            {
                CollapseList.Add(new ItemCollapseViewModel(Collapse));
            }
		}

		public override void ViewAppearing()
		{
            // Added on appearing and removed on disappearing, so a hidden page stops reacting.
            ItemCollapseViewModel.OnItemChanged+= OnItemChanged ;
            base.ViewAppearing();
		}
		public override void ViewDisappearing()
		{
            // Each appearing adds one handler, so each disappearing must remove one, or handlers
            // stack up on the static event.
            ItemCollapseViewModel.OnItemChanged -= OnItemChanged;
            base.ViewDisappearing();
		}
		private void OnItemChanged(string obj)
		{
            ComputeChangedData(obj);
		}        
		/// <summary>
		/// The event is static, so titles raised by any ItemCollapseViewModel arrive here,
		/// including titles not on this page.
		/// </summary>
		private void ComputeChangedData(string collapseTitle)
		{
			Trace("ComputeChangedData : begins");

			// SingleOrDefault returns null when no item has the title, and that null is passed on
			// unchanged; it throws InvalidOperationException when two items share the title.
			var itemCard = CollapseList.SingleOrDefault(c => c.CollapseTitle == collapseTitle);
			CollapseList.ReportItemChange(itemCard);
			Trace("ComputeChangedData : ends");
        }
        #endregion

    }
}
