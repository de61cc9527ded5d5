/*
 * Drives one yes/no question row whose two answers act as an exclusive pair of toggle buttons. The
 * constructor copies text, next content and information from the YesNoQuestion and starts the row
 * disabled, faded to 0.19 opacity, with neither answer chosen. Enable brings the row to full
 * opacity, and Disable and Flush clear the choice and fade it again. Choosing an answer colours it
 * with the main colour and white text, resets the other answer and calls the static OnItemChanged,
 * so one handler hears every row. The information tap pushes a breadcrumb level and opens the
 * Information.
 */
using Microsoft.AppCenter.Analytics;
using MvvmCross.Commands;
using System;
using System.Windows.Input;
using ZalbeVel.Core.Controls;
using ZalbeVel.Core.Models.Entities;
using Xamarin.Essentials;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemYesNoQuestionViewModel : ItemQuestionViewModel
    {
        #region Fields
        /// <summary>
        /// Kept from the constructor; the row's own properties are filled from it.
        /// </summary>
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
        /// <summary>
        /// The value is 0.19 while the row is disabled and 1 after Enable. It changes only together
        /// with IsEnabled.
        /// </summary>
        double _opacity;
        Content _yesContent;
        Content _noContent;
        bool _isYesSelected;
        bool _isNoSelected;

        string  __automationIdYes;
        string  __automationIdNo;
        
        /// <summary>
        /// Static, so one handler serves every instance, and each assignment replaces the previous
        /// one. It must be set before any answer is chosen, because it is invoked without a null
        /// check.
        /// </summary>
        public static Action OnItemChanged;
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

        public bool HasInformations
        {
            get { return _hasInformation; }
            set
            {
                _hasInformation = value;
                RaisePropertyChanged(nameof(HasInformations));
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

        /// <summary>
        /// Content for the step after a yes answer. The row stores it but does not navigate to it.
        /// </summary>
        public Content YesContent
        {
            get { return _yesContent; }
            set
            {
                _yesContent = value;
                RaisePropertyChanged(nameof(YesContent));
            }
        }

        public Content NoContent
        {
            get { return _noContent; }
            set
            {
                _noContent = value;
                RaisePropertyChanged(nameof(NoContent));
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

        string _infoAutomationId;
        public string InfoAutomationId
        {
            get { return _infoAutomationId; }
            set
            {
                _infoAutomationId = value;
                RaisePropertyChanged(nameof(InfoAutomationId));
            }
        }


        #endregion


        public ItemYesNoQuestionViewModel(YesNoQuestion question)
        {
            _question = question;
            // question must not be null, because its Id is read before anything else.
            Id = question.Id;
            IsEnabled = false;
            IsYesSelected = false;
            IsNoSelected = false;
            Description = question.Description;
            // Information and HasInformations are set here and set again to the same values after
            // the colours below.
            if (question.Information != null)
            {
                Information = question.Information;
                HasInformations = true;
 
            }
            else
            {
                HasInformations = false;
            }

            YesText = question.YesText;
            NoText = question.NoText;
            YesContent = question.NextYesContent;
            NoContent = question.NextNoContent;
            // Both answers start with the item background and the optional text colour, which
            // marks them as unchosen.
            YesBackgroundColor = StyleService.ItemBackgroundColor;
            YesTextColor = StyleService.OptionalTextColor;
            NoBackgroundColor = StyleService.ItemBackgroundColor;
            NoTextColor = StyleService.OptionalTextColor;
            // This is the same faded opacity that Disable and Flush restore.
            Opacity = 0.19;            
            if (question.Information != null)
            {
                HasInformations = true;
                Information = question.Information;
            }
            else
            {
                HasInformations = false;
            }
        }       

        #region Commands

        /// <summary>
        /// Each read of these properties creates a new MvxCommand bound to YesSelected or
        /// NoSelected.
        /// </summary>
        public ICommand YesClickedCommand => new MvxCommand(YesSelected);
        public ICommand NoClickedCommand => new MvxCommand(NoSelected);

        public ICommand InfoTapCommand => new MvxCommand(() =>
                                    {
                                        try
                                        {
                                            // Without Information the tap does nothing.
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
                                            // Errors from the breadcrumb call or the navigation
                                            // are traced and not rethrown, so a failed tap leaves
                                            // the row unchanged.
                                            Trace("Exception :"+ex);
                                        }
                                    });

        #endregion


        #region Implementation

        /// <summary>
        /// Only enables the row and removes the fade; any existing choice and its colours stay as
        /// they are.
        /// </summary>
        public void Enable()
        {
            IsEnabled = true;
            Opacity = 1;
        }

        public void Disable()
        {
            // Clears both answers, so the next tap on either one passes the early return and
            // notifies.
            IsYesSelected = false;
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
            // A tap on the answer already chosen returns early, so OnItemChanged fires only when
            // the choice actually changes.
            if (IsYesSelected)
            {
                return;
            }
            YesBackgroundColor = StyleService.MainColor;
            YesTextColor = Xamarin.Forms.Color.White;
            IsYesSelected = true;
            // The other answer is reset so that at most one is selected at a time.
            NoBackgroundColor = StyleService.ItemBackgroundColor;
            NoTextColor = StyleService.OptionalTextColor;
            IsNoSelected = false;
            OnItemChanged.Invoke();
        }
        public void NoSelected()
        {
            if (IsNoSelected)
            {
                return;
            }
            // This mirrors YesSelected with the roles swapped and the same early return and
            // notification.
            NoBackgroundColor = StyleService.MainColor;
            NoTextColor = Xamarin.Forms.Color.White;
            IsNoSelected = true;
            YesBackgroundColor = StyleService.ItemBackgroundColor;
            YesTextColor = StyleService.OptionalTextColor;
            IsYesSelected = false;
            OnItemChanged.Invoke();
        }

        /// <summary>
        /// Leaves the row in the same state as Disable, which is also the state the constructor
        /// creates.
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
