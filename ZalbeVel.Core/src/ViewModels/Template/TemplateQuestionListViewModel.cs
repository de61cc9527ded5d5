/*
 * Drives a screen that asks a chain of yes/no questions, optionally preceded by a picker that
 * chooses which chain applies. Prepare pulls a MultipleQuestion out of whichever entity the
 * previous screen navigated with, and Initialize turns it into picker entries. Selecting an entry,
 * through the setter's call to UpdateQuestions, either exposes that entry's direct next content or
 * loads its yes/no items. A static callback on ItemYesNoQuestionViewModel routes every answer
 * change into ComputeChangedData, which opens items one at a time and toggles the validate button.
 * GoNextScreenCommand then navigates with the entry's next content or with the first answered item
 * that leads somewhere.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using System.Windows.Input;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateQuestionListViewModel : PageViewModel
    {
        #region member

        /// <summary>
        /// Set only by Prepare and read by Initialize, so Prepare must have found a
        /// MultipleQuestion; a null here makes Initialize throw at the first title read.
        /// </summary>
        private MultipleQuestion _content;

        private string _bigTitle;
        private string _title;
        private ObservableCollection<ItemPickerQuestionViewModel> _pickerQuestions;
        /// <summary>
        /// Only picker mode sets this (to 140); in yes/no mode it stays at 0 within this class.
        /// </summary>
        private int _pickerHeight;
        private ItemPickerQuestionViewModel _selectedPickerQuestion;

        private ObservableCollection<ItemYesNoQuestionViewModel> _questions;

        private bool _isPickerEnable;
        private bool _hasQuestions;

        private bool _isValidateEnabled;
        /// <summary>
        /// 1 while validate is enabled and 0.19 while disabled, kept in step with IsValidateEnabled
        /// by EnableValidate and DisableValidate.
        /// </summary>
        private double _validateOpacity;

        /// <summary>
        /// Holds the last entity GoNextScreenCommand computed; null when neither the picker entry
        /// nor any answer led anywhere.
        /// </summary>
        private Entity _nextParam;
        #endregion

        #region properties
        public string BigTitle
        {
            get => _bigTitle;
            set { _bigTitle = value; RaisePropertyChanged(() => BigTitle); }
        }

        public string Title
        {
            get => _title;
            set { _title = value; RaisePropertyChanged(() => Title); }
        }

        public ObservableCollection<ItemPickerQuestionViewModel> PickerQuestions
        {
            get => _pickerQuestions;
            set { _pickerQuestions = value; RaisePropertyChanged(() => PickerQuestions); }
        }

        public int PickerHeight
        {
            get => _pickerHeight;
            set { _pickerHeight = value; RaisePropertyChanged(() => PickerHeight); }
        }

        public ItemPickerQuestionViewModel SelectedPickerQuestion
        {
            get => _selectedPickerQuestion;
            // The new value is stored before UpdateQuestions runs because UpdateQuestions reads
            // it; assigning the same entry again still rebuilds the list.
            set { _selectedPickerQuestion = value; RaisePropertyChanged(() => SelectedPickerQuestion); UpdateQuestions(); }
        }

        public ObservableCollection<ItemYesNoQuestionViewModel> Questions
        {
            get => _questions;
            set { _questions = value; RaisePropertyChanged(() => Questions); }
        }

        public bool IsPickerEnabled
        {
            get => _isPickerEnable;
            set { _isPickerEnable = value; RaisePropertyChanged(() => IsPickerEnabled); }
        }

        public bool HasQuestions
        {
            get => _hasQuestions;
            set { _hasQuestions = value; RaisePropertyChanged(() => HasQuestions); }
        }

        public bool IsValidateEnabled
        {
            get => _isValidateEnabled;
            set { _isValidateEnabled = value; RaisePropertyChanged(() => IsValidateEnabled);}
        }

        public double ValidateOpacity
        {
            get => _validateOpacity;
            set { _validateOpacity = value; RaisePropertyChanged(()=>ValidateOpacity); }
        }

        public Entity NextParam
        {
            get => _nextParam;
            set { _nextParam = value; RaisePropertyChanged(()=>NextParam); }
        }

        #endregion

        #region commands

        /// <summary>
        /// A new command is built on every read. The picker entry's own next content wins over any
        /// answer, and only without it are the yes/no answers consulted; when none leads anywhere,
        /// the command adds no breadcrumb and does not navigate.
        /// </summary>
        public ICommand GoNextScreenCommand
        {
            get =>
                new MvxCommand(() =>
                {
                    NextParam = SelectedPickerQuestion.NextContent != null ? SelectedPickerQuestion.NextContent : GetDataForNextScreen();
                    if (NextParam != null)
                    {
                        ContextService.AddLevelBreadCrumbs(TitrePage);
                        GoToNextScreen(NextParam);
                    }
                });
        }

        #endregion
        #region public

        /// <summary>
        /// The match is on the exact runtime type, so subclasses fall through. An unknown type
        /// leaves _content null, a null parameter throws at GetType, and each branch casts with as,
        /// so content of another kind also leaves _content null.
        /// </summary>
        public override void Prepare(object parameter)
        {
            var paramType = parameter.GetType();

            if (paramType == typeof(Memo))
            {
                Memo memo = parameter as Memo;
                _content = memo.Content as MultipleQuestion;

            }
            else if (paramType == typeof(Choice))
            {
                Choice choice = parameter as Choice;
                _content = choice.ChoiceContent as MultipleQuestion;
            }
            else if (paramType == typeof(MessageContent))
            {
                MessageContent messageParam = parameter as MessageContent;
                _content = messageParam.NextContent as MultipleQuestion;
            }
            else if (paramType == typeof(YesNoQuestion))
            {
                YesNoQuestion yesNoQuestion = parameter as YesNoQuestion;
                // A YesNoQuestion built by GetDataForNextScreen carries only the branch that was
                // answered, so testing the yes content first picks the chosen side.
                _content = yesNoQuestion.NextYesContent != null ? yesNoQuestion.NextYesContent as MultipleQuestion : yesNoQuestion.NextNoContent as MultipleQuestion;
            }
        }

        public override void ViewAppearing()
        {
            ItemYesNoQuestionViewModel.OnItemChanged = ComputeChangedData;
            base.ViewAppearing();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // This is a static hook: the screen takes it when it is initialized and again each
            // time it appears, so the screen on top receives the yes/no items' changes.
            ItemYesNoQuestionViewModel.OnItemChanged = ComputeChangedData;
            menuNavBarViewModel.SelectMemo();

            // Validate starts off; selecting the first picker entry below runs UpdateQuestions,
            // which turns it back on when that entry has direct next content.
            DisableValidate();

            TitrePage = ContextService.GetPageTitle();

            //Chargement des questions 
            try
            {
                Trace("Initialize : setting page title");
                Trace("Initialize :  generating item list from Questions");

                Questions = new ObservableCollection<ItemYesNoQuestionViewModel>();
                PickerQuestions = new ObservableCollection<ItemPickerQuestionViewModel>();

                BigTitle = _content.BigTitle;
                Title = _content.Title;
                // The kind of the first entry decides the mode: yes/no questions mean no picker,
                // so the whole content is wrapped in a single picker entry. An empty Questions
                // list throws here.
                if (_content.Questions.ToList().First().GetType() == typeof(YesNoQuestion))
                {
                    IsPickerEnabled = false;
                    // The single wrapper entry carries the whole content under the label "Tout
                    // ages", with IsPickerEnabled false.
                    var pickerQuestion = new PickerQuestion { Description = "Tout ages", PickerNextContent = _content };
                    PickerQuestions.Add(new ItemPickerQuestionViewModel(pickerQuestion));
                }
                else
                {
                    IsPickerEnabled = true;
                    PickerHeight = 140;
                    foreach (var question in _content.Questions)
                    {
                        // Each entry is cast with as, so an entry that is not a PickerQuestion
                        // reaches the item constructor as null.
                        PickerQuestions.Add(new ItemPickerQuestionViewModel(question as PickerQuestion));
                    }
                }
                // This goes through the setter, which runs UpdateQuestions and so fills Questions
                // before the next line reads it.
                SelectedPickerQuestion = PickerQuestions[0];
                var item = Questions.FirstOrDefault();
                // When the selected entry has direct next content, Questions is empty, so item is
                // null and there is no question to enable.
                if (item != null)
                {
                    item.IsEnabled = true;
                    item.Opacity = 1;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, so any failure above still reaches the
                // caller of Initialize.
                throw;
            }
        }
        #endregion

        #region private

        /// <summary>
        /// Scans items in order, skipping disabled ones, and returns a copy of the first whose
        /// chosen answer has next content, with only that side filled. A null result means no
        /// answer leads anywhere; a null Questions also gives null, because comparing with a null
        /// count is false.
        /// </summary>
        private YesNoQuestion GetDataForNextScreen()
        {
            Trace("GetDataForNextScreen : begins");
            for (int j = 0; j < Questions?.Count; j++)
            {
                var elem = Questions.ElementAt(j);
                bool isValidNoContent = elem.IsNoSelected && elem.NoContent != null;
                bool isValidYesContent = elem.IsYesSelected && elem.YesContent != null;
                if (elem.IsEnabled && (isValidNoContent || isValidYesContent))
                {
                    if (isValidYesContent) Trace("GetDataForNextScreen : ends with yes content");
                    if (isValidNoContent) Trace("GetDataForNextScreen : ends with no content");
                    return new YesNoQuestion
                    {
                        Id = elem.Id,
                        Description = elem.Description,
                        Information = elem.Information,
                        NextYesContent = isValidYesContent ? elem.YesContent : null,
                        NextNoContent = isValidNoContent ? elem.NoContent : null,
                        YesText = elem.YesText,
                        NoText = elem.NoText
                    };
                }
            }
            Trace("GetDataForNextScreen : ends with null");
            return null;

        }

        /// <summary>
        /// Called by the yes/no items after each change. It scans from the top and passes over
        /// unanswered items. An answer without next content opens the following item if it is still
        /// closed. An answer with next content ends the chain.
        /// </summary>
        private void ComputeChangedData()
        {
            Trace("ComputeChangedData : begins");
            for (int i = 0; i < Questions?.Count; i++)
            {
                var elem = Questions.ElementAt(i);
                // && binds tighter than ||, so this reads (yes chosen and no yes content) or (no
                // chosen and no no content). Example: A answered no without content while B is
                // closed: B opens, items from C on are closed and flushed, and the loop stops. If
                // B was already open, the loop goes on to B.
                if (elem.IsYesSelected && elem.YesContent == null || elem.IsNoSelected && elem.NoContent == null)
                {
                    DisableValidate();
                    if (EnableNextOfElementIndex(i))
                    {
                        DisabledNextOfElementIndex(i + 1);
                        break;
                    }
                }
                // Also reached right after the branch above when the next item was already open.
                // Example: B answered yes with content enables validate and closes and flushes C
                // and everything after it.
                if (elem.IsYesSelected && elem.YesContent != null || elem.IsNoSelected && elem.NoContent != null)
                {
                    EnableValidate();
                    DisabledNextOfElementIndex(i);
                    break;
                }
            }
            Trace("ComputeChangedData : ends");
        }

        /// <summary>
        /// Returns true only when an item exists after index and was still disabled, and in that
        /// case opens it; a null Questions makes the comparison false.
        /// </summary>
        private bool EnableNextOfElementIndex(int index)
        {
            if (index < Questions?.Count - 1 && !Questions.ElementAt(index + 1).IsEnabled)
            {
                EnableComponent(Questions.ElementAt(index + 1));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes and flushes every item after index; nothing happens when index is the last
        /// position or beyond it.
        /// </summary>
        private void DisabledNextOfElementIndex(int index)
        {
            if (index < Questions?.Count - 1)
            {
                for (int i = index + 1; i < Questions?.Count; i++)
                {
                    DisableComponent(Questions.ElementAt(i));
                }
            }
        }

        /// <summary>
        /// Each newly opened item turns validate off, so ComputeChangedData must reach an answer
        /// with content to turn it back on.
        /// </summary>
        private void EnableComponent(ItemYesNoQuestionViewModel item)
        {
            item.Enable();
            DisableValidate();
        }

        private void DisableComponent(ItemYesNoQuestionViewModel item)
        {
            item.Disable();
            item.Flush();
        }

        private void EnableValidate()
        {
            IsValidateEnabled = true;
            ValidateOpacity = 1;
        }

        private void DisableValidate()
        {
            IsValidateEnabled = false;
            ValidateOpacity = 0.19;
        }

        /// <summary>
        /// Runs on each picker selection. The old items are closed and flushed first. Then the
        /// entry's direct next content either leaves the list empty with validate available, or its
        /// yes/no items are loaded with only the first one opened.
        /// </summary>
        private void UpdateQuestions()
        {
            if (Questions != null && Questions.Count() > 0)
            {
                foreach (var question in Questions)
                {
                    DisableComponent(question);
                }
            }
            if (SelectedPickerQuestion.NextContent != null)
            {
                Questions = new ObservableCollection<ItemYesNoQuestionViewModel>();
                HasQuestions = false;
                EnableValidate();
            }
            else
            {
                SetQuestionList();
                var item = Questions.FirstOrDefault();
                HasQuestions = true;
                EnableComponent(item);
            }
        }

        /// <summary>
        /// Rebuilds Questions from the selected entry's items and stamps automation ids counting
        /// from 1: the second item gets question2yes, question2no and question2info.
        /// </summary>
        private void SetQuestionList()
        {
            int i = 0;
            Questions = new ObservableCollection<ItemYesNoQuestionViewModel>();
            foreach (var question in SelectedPickerQuestion.Questions)
            {
                i++;
                question.AutomationIdYes = "question" + i + "yes";
                question.AutomationIdNo = "question" + i + "no";
                question.InfoAutomationId = string.Format("question{0}info", i);
                Questions.Add(question);
            }
        }
        #endregion



    }
}
