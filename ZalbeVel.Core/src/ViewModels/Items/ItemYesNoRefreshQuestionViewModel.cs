/*
 * Drives a yes/no question whose answer decides which of two follow-up question lists applies. The
 * constructor starts it enabled, at full opacity, with No already chosen. It wraps each question
 * of the yes and the no next content into YesQuestions and NoQuestions, and each child starts
 * disabled. Choosing an answer recolours the pair and calls the static OnItemChanged with true for
 * yes and false for no. Disable and Flush clear both answers and fade the row.
 */
using System;
using System.Windows.Input;
using ZalbeVel.Core.Controls;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using Xamarin.Forms.Internals;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemYesNoRefreshQuestionViewModel : ItemQuestionViewModel
    {
        #region Fields
        YesNoQuestion _question;
        int _id;
        string _yesText;
        string _noText;
        Xamarin.Forms.Color _yesBackgroundColor;
        Xamarin.Forms.Color _yesTextColor;
        Xamarin.Forms.Color _noBackgroundColor;
        Xamarin.Forms.Color _noTextColor;
        bool _hasInformation;
        Information _information;
        bool _isEnabled;
        double _opacity;
        /// <summary>
        /// Built once in the constructor from the yes content. Selecting an answer here does not
        /// change these rows.
        /// </summary>
        CustomObservableCollection<ItemYesNoQuestionViewModel> _yesQuestions;
        CustomObservableCollection<ItemYesNoQuestionViewModel> _noQuestions;
        bool _isYesSelected;
        bool _isNoSelected;
        string __automationIdYes;
        string __automationIdNo;
        #endregion

        #region Events
        /// <summary>
        /// Static and shared by every instance. The flag is true after a yes and false after a no.
        /// It must be assigned before a change, because it is invoked without a null check.
        /// </summary>
        public static Action<bool> OnItemChanged;
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        public string YesText
        {
            get { return _yesText; }
            set
            {
                _yesText = value;
                RaisePropertyChanged(nameof(YesText));
            }
        }

        public string NoText
        {
            get { return _noText; }
            set
            {
                _noText = value;
                RaisePropertyChanged(nameof(NoText));
            }
        }

        public Xamarin.Forms.Color YesBackgroundColor
        {
            get { return _yesBackgroundColor; }
            set
            {
                _yesBackgroundColor = value;
                RaisePropertyChanged(nameof(YesBackgroundColor));
            }
        }
        public Xamarin.Forms.Color YesTextColor
        {
            get { return _yesTextColor; }
            set
            {
                _yesTextColor = value;
                RaisePropertyChanged(nameof(YesTextColor));
            }
        }

        public Xamarin.Forms.Color NoBackgroundColor
        {
            get { return _noBackgroundColor; }
            set
            {
                _noBackgroundColor = value;
                RaisePropertyChanged(nameof(NoBackgroundColor));
            }
        }
        public Xamarin.Forms.Color NoTextColor
        {
            get { return _noTextColor; }
            set
            {
                _noTextColor = value;
                RaisePropertyChanged(nameof(NoTextColor));
            }
        }

        public bool HasInformation
        {
            get { return _hasInformation; }
            set
            {
                _hasInformation = value;
                RaisePropertyChanged(nameof(HasInformation));
            }
        }

        public Information Information
        {
            get { return _information; }
            set
            {
                _information = value;
                RaisePropertyChanged(nameof(Information));
            }
        }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public double Opacity
        {
            get { return _opacity; }
            set
            {
                _opacity = value;
                RaisePropertyChanged(nameof(Opacity));
            }
        }

        public CustomObservableCollection<ItemYesNoQuestionViewModel> YesQuestions
        {
            get { return _yesQuestions; }
            set
            {
                _yesQuestions = value;
                RaisePropertyChanged(nameof(YesQuestions));
            }
        }

        public CustomObservableCollection<ItemYesNoQuestionViewModel> NoQuestions
        {
            get { return _noQuestions; }
            set
            {
                _noQuestions = value;
                RaisePropertyChanged(nameof(NoQuestions));
            }
        }

        public bool IsYesSelected
        {
            get { return _isYesSelected; }
            set
            {
                _isYesSelected = value;
                RaisePropertyChanged(nameof(IsYesSelected));
            }
        }

        public bool IsNoSelected
        {
            get { return _isNoSelected; }
            set
            {
                _isNoSelected = value;
                RaisePropertyChanged(nameof(IsNoSelected));
            }
        }
        public string AutomationIdYes
        {
            get { return  __automationIdYes; }
            set
            {
                __automationIdYes = value;
                RaisePropertyChanged(() => AutomationIdYes);
            }
        }

        public string AutomationIdNo
        {
            get { return  __automationIdNo; }
            set
            {
                __automationIdNo = value;
                RaisePropertyChanged(() => AutomationIdNo);
            }
        }
        #endregion


        /// <summary>
        /// question must not be null, because its Id is read first.
        /// </summary>
        public ItemYesNoRefreshQuestionViewModel(YesNoQuestion question)
        {
            _question = question;
            Id = question.Id;
            IsEnabled = true;
            IsYesSelected = false;
            // Because No starts selected, a first tap on No returns early without notifying; only
            // a tap on Yes raises the first change.
            IsNoSelected = true;
            Description = question.Description;
            if (question.Information != null)
            {
                Information = question.Information;
                HasInformation = true;
            }
            else
            {
                HasInformation = false;
            }

            YesText = question.YesText;
            NoText = question.NoText;
            YesBackgroundColor = StyleService.ItemBackgroundColor;
            YesTextColor = StyleService.OptionalTextColor;
            // These colours show No as chosen, matching IsNoSelected above.
            NoBackgroundColor = StyleService.MainColor;
            NoTextColor = Xamarin.Forms.Color.White;
            Opacity = 1;
            YesQuestions = new CustomObservableCollection<ItemYesNoQuestionViewModel>();
            // Both next contents must be MultipleQuestion; otherwise the as cast gives null and
            // reading Questions throws. Each child must also be a YesNoQuestion, because the child
            // constructor reads its Id.
            foreach (Question item in (question.NextYesContent as MultipleQuestion).Questions)
            {
                YesQuestions.Add(new ItemYesNoQuestionViewModel(item as YesNoQuestion));
            }

            NoQuestions = new CustomObservableCollection<ItemYesNoQuestionViewModel>();
            foreach (Question item in (question.NextNoContent as MultipleQuestion).Questions)
            {
                NoQuestions.Add(new ItemYesNoQuestionViewModel(item as YesNoQuestion));
            }
        }

        #region Commands

        /// <summary>
        /// Each read creates a new MvxCommand bound to YesSelected or NoSelected.
        /// </summary>
        public ICommand YesClickedCommand => new MvxCommand(YesSelected);
        public ICommand NoClickedCommand => new MvxCommand(NoSelected);
        public ICommand InfoTapCommand => new MvxCommand(() =>
                                            {
                                                try
                                                {
                                                    if (Information != null)
                                                    {
                                                        // The breadcrumb level is pushed before navigating,
                                                        // so the back handling in ItemViewModel sees one
                                                        // more level.
                                                        ContextService.AddLevelBreadCrumbs("information");
                                                        GoToNextScreen(Information);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Errors are traced and not rethrown, so a failed
                                                    // tap leaves the row unchanged.
                                                    Trace("Exception :"+ex);
                                                }
                                            });
        #endregion


        #region Implementation

        /// <summary>
        /// Only enables the row and removes the fade; the current answer and its colours stay.
        /// </summary>
        public void Enable()
        {
            IsEnabled = true;
            Opacity = 1;
        }

        public void Disable()
        {
            IsYesSelected = false;
            // Unlike the starting state, neither answer is selected afterwards, so the next tap on
            // either one notifies.
            IsNoSelected = false;
            YesBackgroundColor = StyleService.ItemBackgroundColor;
            YesTextColor = StyleService.OptionalTextColor;
            NoBackgroundColor = StyleService.ItemBackgroundColor;
            NoTextColor = StyleService.OptionalTextColor;
            Opacity = 0.19;
            IsEnabled = false;
        }

        public void YesSelected()
        {
            // A repeated tap on Yes returns here, so the listener hears each change only once.
            if (IsYesSelected)
            {
                return;
            }
            YesBackgroundColor = StyleService.MainColor;
            YesTextColor = Xamarin.Forms.Color.White;
            IsYesSelected = true;
            NoBackgroundColor = StyleService.ItemBackgroundColor;
            NoTextColor = StyleService.OptionalTextColor;
            IsNoSelected = false;
            // Passes true so the listener knows yes is now chosen.
            OnItemChanged.Invoke(true);
        }
        public void NoSelected()
        {
            if (IsNoSelected)
            {
                return;
            }
            NoBackgroundColor = StyleService.MainColor;
            NoTextColor = Xamarin.Forms.Color.White;
            IsNoSelected = true;
            YesBackgroundColor = StyleService.ItemBackgroundColor;
            YesTextColor = StyleService.OptionalTextColor;
            IsYesSelected = false;
            // Passes false so the listener knows no is now chosen.
            OnItemChanged.Invoke(false);
        }

        /// <summary>
        /// Leaves the row in the same state as Disable, with no answer chosen and the row faded and
        /// disabled.
        /// </summary>
        public void Flush()
        {
            IsYesSelected = false;
            IsNoSelected = false;
            YesBackgroundColor = StyleService.ItemBackgroundColor;
            YesTextColor = StyleService.OptionalTextColor;
            NoBackgroundColor = StyleService.ItemBackgroundColor;
            NoTextColor = StyleService.OptionalTextColor;
            Opacity = 0.19;
            IsEnabled = false;
        }
        #endregion
    }


}
