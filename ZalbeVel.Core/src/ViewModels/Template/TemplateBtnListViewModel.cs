/*
 * Shows a multiple-choice page as a list of button cards, with a subtitle, an optional description
 * and an (i) icon. Prepare pulls a MultipleChoice out of the navigation parameter and keeps it in
 * _content. Initialize must run after Prepare: it copies that content's texts into bindable
 * properties and wraps each choice in an ItemCardButtonViewModel. InfoTapCommand reads the same
 * _content to open its Information screen, and HasInformations repeats that null check so the icon
 * appears only when a tap can navigate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.ViewModels.Items;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateBtnListViewModel : PageViewModel
    {
        /// <summary>
        /// Set only by Prepare. It stays null when the parameter type matches no branch, and
        /// becomes null when the content is not a MultipleChoice; Initialize then throws on its
        /// first member access.
        /// </summary>
        private MultipleChoice _content;
		private string _subTitle;
        private string _description;
		private bool _hasInformations;
        private string _InformationIcone;
        private List<ItemCardButtonViewModel> _itemList;
        private Thickness _padding;
        private Thickness _paddingListView;
        private int _titleHeight;

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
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

		public bool HasInformations
		{
			get => _hasInformations;
			set
			{
				_hasInformations = value;
				RaisePropertyChanged(() => HasInformations);
			}
        }

        public string InformationIcone
        {
            get => _InformationIcone;
            set
            {
                _InformationIcone = value;
                RaisePropertyChanged(() => InformationIcone);
            }
        }

        public List<ItemCardButtonViewModel> ItemList
        {
            get => _itemList;
            set
            {
                _itemList = value;
                RaisePropertyChanged(() => ItemList);
            }
        }

        public Thickness Padding
        {
            get => _padding;
            set
            {
                _padding = value;
                RaisePropertyChanged(() => Padding);
            }
        }

        public Thickness PaddingListView
        {
            get => _paddingListView;
            set
            {
                _paddingListView = value;
                RaisePropertyChanged(() => PaddingListView);
            }
        }

        public int TitleHeight
        {
            get => _titleHeight;
            set
            {
                _titleHeight = value;
                RaisePropertyChanged(() => TitleHeight);
            }
        }

        /// <summary>
        /// Default layout: no list padding, page padding of 10 left and right, 12 top and 8 bottom,
        /// and a 65-unit title. Initialize assigns the same values again.
        /// </summary>
        public TemplateBtnListViewModel()
        {
            Trace("TemplateBtnList ctor");
            PaddingListView = new Thickness(0, 0, 0, 0);
            Padding = new Thickness(10, 12, 10, 8);
            TitleHeight = 65;
        }
      
		#region Commands
		#region InfoCommand
		/// <summary>
		/// Each read of the property builds a new MvxCommand. Navigation happens only when the
		/// content has an Information object, and the breadcrumb level is pushed before navigating.
		/// Any exception, including one from a null _content, is traced and swallowed, so the tap
		/// does nothing.
		/// </summary>
		public ICommand InfoTapCommand
		{
			get
			{
				return
						new MvxCommand(() =>
						{
							try
							{
								if (_content.Information != null)
								{
									ContextService.AddLevelBreadCrumbs("information");
									GoToNextScreen(_content.Information);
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
        #endregion

		#region Lifecycle
        public override void Prepare(object parameter)
        {
            // These are exact type comparisons, so a subclass of Memo, Choice, MessageContent or
            // YesNoQuestion matches none of them. The final Result branch uses pattern matching
            // and also accepts subclasses. A null parameter throws here.
            var type = parameter.GetType();
            if (type == typeof(Memo))
            {
                var memo = parameter as Memo;
                _content = memo.Content as MultipleChoice;
            }
            else if (type == typeof(Choice))
            {
                var choice = parameter as Choice;
                _content = choice.ChoiceContent as MultipleChoice;
            }
            else if (type == typeof(MessageContent))
            {
                var message = parameter as MessageContent;
                _content = message.NextContent as MultipleChoice;
            }
            else if (type == typeof(YesNoQuestion))
            {
                var yesno = parameter as YesNoQuestion;
                // Prefers the yes branch; the no branch is used only when NextYesContent is null.
                var content = yesno.NextYesContent != null ? yesno.NextYesContent : yesno.NextNoContent;
                _content = content as MultipleChoice;
            }
            else if (parameter is Result result)
            {
                _content = result.NextContent as MultipleChoice;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            menuNavBarViewModel.SelectMemo();
            PaddingListView = new Thickness(0, 0, 0, 0);
            Padding = new Thickness(10, 12, 10, 8);
            TitleHeight = 65;
			Trace("Initialize : setting page title & subtitle");
            TitrePage = ContextService.GetPageTitle();
            SubTitle = _content.Title;
            // Description is assigned only when present, so a null description leaves the property
            // at its previous value.
            if (_content.Description != null)
			{
                Description = _content.Description;
			}
            Trace("Initialize : generating item list from choices");

            // Cards are added after the list is assigned. List<T> raises no change events, so only
            // the assignment itself notifies bindings.
            ItemList = new List<ItemCardButtonViewModel>();
            // A failure while building cards, such as a null Choices, is traced and then rethrown
            // with its stack trace, so Initialize still fails.
            try
            {
                foreach (var choiceEntity in _content.Choices)
                {
                    ItemList.Add(new ItemCardButtonViewModel(choiceEntity, choiceEntity.Description));
                }
            }
            catch (Exception e)
            {
                Trace("Exception" + e);
                throw;
            }

			Trace("Initialize : setting the (i) icon visibility boolean");
			HasInformations = _content.Information != null;
        }
        #endregion
    }
}
