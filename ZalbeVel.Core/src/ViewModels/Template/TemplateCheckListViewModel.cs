/*
 * Shows a multi-select checklist and turns the selection into the next screen's parameter. Prepare
 * extracts a MultipleChoice into _parameter. Initialize fills Choices and resets SelectedChoices,
 * whose setter keeps ValidateText in step with whether anything is selected. ValidateCommand calls
 * ComputeNextParam, which branches on the first-level breadcrumb title, picks or builds a Choice
 * and sets _brdCrumb as a side effect; only then does the command push that breadcrumb and
 * navigate. For one topic, GenerateComputedChoice merges the selected choices into a single
 * synthetic yes/no question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateCheckListViewModel : PageViewModel
    {
        /// <summary>
        /// Set by Prepare and read by Initialize, SelectionChanged and ComputeNextParam; none of
        /// them check it for null.
        /// </summary>
        private MultipleChoice _parameter;
        /// <summary>
        /// Breadcrumb label chosen by ComputeNextParam and consumed by ValidateCommand. It keeps
        /// its previous value when the title matches no switch case.
        /// </summary>
        private string _brdCrumb;

        private string _title;
        private List<Choice> _choices;
        private string _validateText;
        private bool _isWeightButtonVisible;
        private IList<string> _selectedChoices;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public List<Choice> Choices
        {
            get => _choices;
            set
            {
                _choices = value;
                RaisePropertyChanged(() => Choices);
            }
        }

        public string ValidateText
        {
            get => _validateText;
            set
            {
                _validateText = value;
                RaisePropertyChanged(() => ValidateText);
            }
        }

        public bool IsWeightButtonVisible
        {
            get => _isWeightButtonVisible;
            set
            {
                _isWeightButtonVisible = value;
                RaisePropertyChanged(() => IsWeightButtonVisible);
            }
        }

        /// <summary>
        /// SelectionChanged runs only when a new list is assigned. Adding to or removing from the
        /// current list in place does not update ValidateText.
        /// </summary>
        public IList<string> SelectedChoices
        {
            get => _selectedChoices;
            set
            {
                _selectedChoices = value;
                RaisePropertyChanged(() => SelectedChoices);
                SelectionChanged();
            }
        }

		#region Commands
		#region ValidateCommand
		public ICommand ValidateCommand
		{
			get
			{
				return
						new MvxCommand(() =>
						{
				            // Must run before AddLevelBreadCrumbs because it sets _brdCrumb.
				            // Navigation is skipped on null, which happens when nothing is
				            // selected and DefaultChoice is null, or when the lombalgie case's
				            // first selection matched no choice description.
				            var tmp = ComputeNextParam();
                            if (tmp != null)
                            {
                                ContextService.AddLevelBreadCrumbs(_brdCrumb);
                                GoToNextScreen(tmp);
                            }
						});
			}
        }
		#endregion

        #region EstimateWeightCommand
        public ICommand EstimateWeightCommand
        {
            get
            {
                return new MvxCommand(
                    () =>
                    {
                        ContextService.AddLevelBreadCrumbs("Estimation de la perte de poids");
                        internalNavService.GoToWeightEstimationPage();
                    });
            }
        }
        #endregion
        #endregion

		#region Lifecycle
        public override void Prepare(object param)
        {
            // Exact type matches only. An unlisted type leaves _parameter unchanged, and content
            // that is not a MultipleChoice sets it to null.
            if (param.GetType() == typeof(Memo))
            {
                _parameter = ((Memo)param).Content as MultipleChoice;
            }
            else if (param.GetType() == typeof(IconChoice))
            {
                _parameter = ((IconChoice)param).ChoiceContent as MultipleChoice;
            }
            else if (param.GetType() == typeof(MessageContent))
            {
                _parameter = ((MessageContent)param).NextContent as MultipleChoice;
            }
            else if (param.GetType() == typeof(IntroMessage))
            {
                _parameter = ((IntroMessage)param).NextContent as MultipleChoice;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
      		TitrePage = ContextService.GetPageTitle();
            menuNavBarViewModel.SelectMemo();
            IsWeightButtonVisible = false;
            // An exact, case-sensitive comparison, unlike the lowercased switch in
            // ComputeNextParam; only this topic shows the weight estimation button.
            if (ContextService.TitleFirstLevel == "Compléments Nutritionnels Oraux")
            {
                TitrePage = ContextService.GetPageTitle();
                IsWeightButtonVisible = true;
            }

            Title = _parameter.Title;
            // Assigning the empty list runs SelectionChanged, which reads _parameter, so Prepare
            // must already have set it. ValidateText is then assigned the same value explicitly
            // below.
            SelectedChoices = new List<string>();
            Choices = new List<Choice>();
            ValidateText = string.IsNullOrEmpty(_parameter.DefaultValidateText) ? "Valider" : _parameter.DefaultValidateText;

            foreach (var tmp in _parameter.Choices)
            {
                Choices.Add(tmp);
            }
        }
        #endregion

        /// <summary>
        /// With any selection the button reads "Valider". With none it shows DefaultValidateText,
        /// or "Valider" when that is null or empty. Example: with a default of "Skip", an empty
        /// selection shows "Skip" and one checked item shows "Valider".
        /// </summary>
        private void SelectionChanged()
        {
            if (SelectedChoices.Any())
            {
                ValidateText = "Valider";
            }
            else
            {
                ValidateText = string.IsNullOrEmpty(_parameter.DefaultValidateText) ? "Valider" : _parameter.DefaultValidateText;
            }
        }

        /// <summary>
        /// Builds one Choice whose content is a MultipleQuestion holding a single YesNoQuestion.
        /// The yes and no targets are copied from the first selected choice's question, and
        /// tmpChoices must be non-empty for First to succeed.
        /// </summary>
        private Choice GenerateComputedChoice(List<Choice> tmpChoices)
        {
            Choice tmpChoice = new Choice();
            MultipleQuestion multiple = new MultipleQuestion();
            YesNoQuestion yesNo = new YesNoQuestion { NoText = "Non", YesText = "Oui"};
            List<string> questionsComp = new List<string>();
            
            String nxtYesquestion = "L’albuminémie de votre patient est-elle inférieure à 30 g/L ?";
            

            // The description comes from the first choice of the whole list, not from a selected
            // one.
            if (!string.IsNullOrEmpty(_parameter.Choices.First().Description))
            {
                tmpChoice.Description = _parameter.Choices.First().Description;
            }

            foreach (Choice tmp in tmpChoices)
            {
                // Each selected choice must hold a MultipleQuestion whose first question is a
                // YesNoQuestion with non-null QuestionComplements; otherwise an as-cast yields
                // null and this loop throws.
                MultipleQuestion mult = tmp.ChoiceContent as MultipleQuestion;
                YesNoQuestion firstQuestion = mult.Questions.First() as YesNoQuestion;

                // Takes the first complement of each choice, in selection order, skips choices
                // without complements, and skips text equal to nxtYesquestion so it can be
                // appended once at the end. Example: first complements "A", nxtYesquestion and "B"
                // give ["A", "B", nxtYesquestion]. Repeated text across choices is kept.
                if(!(firstQuestion.QuestionComplements.Count < 1) && !firstQuestion.QuestionComplements.First().Equals(nxtYesquestion))
                {
                    questionsComp.Add(firstQuestion.QuestionComplements.First());
                }
            }

            questionsComp.Add(nxtYesquestion);

            yesNo.QuestionComplements = questionsComp;
            yesNo.NextYesContent = (((MultipleQuestion)tmpChoices.First().ChoiceContent).Questions.First() as YesNoQuestion).NextYesContent;
            yesNo.NextNoContent = (((MultipleQuestion)tmpChoices.First().ChoiceContent).Questions.First() as YesNoQuestion).NextNoContent;
            
            multiple.Questions = new List<Question>() { yesNo };
            tmpChoice.ChoiceContent = multiple;

            return tmpChoice;
        }

        /// <summary>
        /// Maps the selected description strings back to Choice objects and then decides by the
        /// lowercased first-level title. An empty selection returns DefaultChoice under the "Pas
        /// pris en charge" crumb.
        /// </summary>
        private Choice ComputeNextParam()
        {
            var firstlvlbrdcrmb = ContextService.TitleFirstLevel;
            Choice tmpChoice = new Choice();
            if(SelectedChoices.Count>0)
            {
                List<Choice> choicesAssociety = new List<Choice>();
                foreach (var item in SelectedChoices)
                {
                    // Matches on Description. A selected string with no matching choice adds null,
                    // and when several choices share a description the first of them is used.
                    choicesAssociety.Add(_choices.FirstOrDefault(choice => choice.Description.Equals(item)));
                }
                // The supplements topic returns the merged question, and lombalgie returns the
                // first selection in selection order. Imaging returns the first listed choice
                // unless the special tumour description was selected. Any other title returns the
                // empty Choice created above, with _brdCrumb unchanged.
                switch (firstlvlbrdcrmb.ToLower()) {
                    case "compléments nutritionnels oraux":
                        _brdCrumb = "Diagnostic de dénutrition sévère";
                        tmpChoice = GenerateComputedChoice(choicesAssociety);
                        return tmpChoice;
                    case "lombalgie commune":   
                        _brdCrumb = TitrePage;
                        tmpChoice = choicesAssociety.First();
                        return tmpChoice;
                    case "imagerie médicale":
                        _brdCrumb = "pris en charge cas général";
                        tmpChoice = _parameter.Choices.First();
                        // If several selections match, the last one wins, and the crumb switches
                        // to the particular-case label.
                        foreach (Choice tmp in choicesAssociety)
                        {
                            if (tmp.Description == "tumeurs osseuses primitives du crâne")
                            {
                                _brdCrumb = "pris en charge cas particulier";
                                tmpChoice = tmp;
                            }
                        }
                        break;
                }
                return tmpChoice;
            }
            else
            {
                _brdCrumb = "Pas pris en charge";
                tmpChoice = _parameter.DefaultChoice;
            }

            return tmpChoice;
        }
    }
}
