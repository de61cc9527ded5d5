/*
 * Drives a slider screen that sends the user to one of two next contents depending on whether the
 * chosen value falls below a limit. Prepare takes a SliderObject from a Memo or from a
 * YesNoQuestion's answered branch, and Initialize copies its bounds into the bound properties.
 * ViewCreated starts the slider at its maximum, and ValidateCommand picks the branch, adds a
 * breadcrumb and navigates.
 */
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Windows.Input;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateSliderViewModel : PageViewModel
    {
        #region member
        /// <summary>
        /// Set by Prepare and read by Initialize and ComputeNextContent; a parameter of any other
        /// type leaves it null.
        /// </summary>
        private SliderObject _parameter;
        private string _brdCrumb;

        private string _description;
        private int _maxValue;
        private int _minValue;
        private int _currentValue;
        private int _limit;

        #endregion

        #region properties
        public string Description
        {
            get => _description;
            set { _description = value; RaisePropertyChanged(() => Description); }
        }

        public int MaxValue
        {
            get => _maxValue;
            set { _maxValue = value; RaisePropertyChanged(()=>MaxValue); }
        }

        public int MinValue
        {
            get => _minValue;
            set { _minValue = value; RaisePropertyChanged(()=>MinValue); }
        }

        public int CurrentValue
        {
            get => _currentValue;
            set { _currentValue = value; RaisePropertyChanged(()=>CurrentValue); }
        }

        public int Limit
        {
            get => _limit;
            set { _limit = value; RaisePropertyChanged(()=>Limit); }
        }
        #endregion


        #region commands
        public ICommand ValidateCommand
        {
            get =>
                new MvxCommand(() =>
                {
                    var nextContent = ComputeNextContent();
                    ContextService.AddLevelBreadCrumbs(_brdCrumb);
                    GoToNextScreen(nextContent);
                });
        }


        #endregion
        #region public
        /// <summary>
        /// Matches on the exact runtime type; a YesNoQuestion supplies its yes content when present
        /// and otherwise its no content.
        /// </summary>
        public override void Prepare(object param)
        {
            var paramType = param.GetType();

            if (param.GetType() == typeof(Memo))
            {
                Memo memo = param as Memo;
                _parameter = memo.Content as SliderObject;
            }
            else if(paramType == typeof(YesNoQuestion))
            {
                YesNoQuestion yesNoQuestion = param as YesNoQuestion;
                _parameter = yesNoQuestion.NextYesContent != null ? yesNoQuestion.NextYesContent as SliderObject : yesNoQuestion.NextNoContent as SliderObject;
            }
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();

            menuNavBarViewModel.SelectMemo();
            TitrePage = ContextService.GetPageTitle();

            Description = _parameter.Description;
            // Min, max and the limit are scaled by 10, so the slider works in tenths. For example,
            // Max 5 and Limit 3 give a range up to 50 with a threshold at 30.
            MaxValue = _parameter.MaxValue * 10;
            MinValue = _parameter.MinValue * 10;
            Limit = _parameter.LimitValue * 10;
        }

        public override void ViewCreated()
        {
            // The slider starts at the maximum, so validating without moving it takes the upper
            // branch whenever MaxValue is at or above Limit.
            CurrentValue = MaxValue;
            base.ViewCreated();
        }
        #endregion

        #region private
        /// <summary>
        /// The comparison is strict, so a value equal to the limit goes to the upper content: with
        /// Limit 30, a value of 29 gives InfContent and 30 gives SupContent. Either content is
        /// wrapped in a Choice for the next screen.
        /// </summary>
        private Choice ComputeNextContent()
        {
            Choice returnValue;
            if (CurrentValue < Limit)
            {
                // The breadcrumb is set here and read by ValidateCommand after this returns, so the
                // call order matters.
                _brdCrumb = "inférieur";
                returnValue = new Choice { ChoiceContent = _parameter.InfContent };
            }
            else
            {
                _brdCrumb = "supérieur";
                returnValue = new Choice { ChoiceContent = _parameter.SupContent };
            }
            return returnValue;
        }

        #endregion

    }
}
