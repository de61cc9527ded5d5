/*
 * Shows the first yes/no question of a MultipleQuestion and sends the user down the branch that
 * matches their answer. Prepare finds the MultipleQuestion in the parent node the user came from.
 * Initialize copies the first question's texts and Information into bindable properties, so
 * Prepare must run first. ButtonTapCommand navigates with a copy of the question that holds only
 * the chosen branch, and InfoTapCommand opens the question's Information instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateIndicationsQuestionViewModel : PageViewModel
    {
        /// <summary>
        /// Set only by Prepare and read by Initialize, so the parameter must be a handled parent
        /// type that carries a MultipleQuestion.
        /// </summary>
        MultipleQuestion _mltpQuestions;
        YesNoQuestion _question;
        public YesNoQuestion Question
        {
            get => _question;
            set
            { 
                _question = value;
                RaisePropertyChanged(() => Question);
            }
        }

        FormattedString _description;
        public FormattedString Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        List<string> _indications;
        public List<string> Indications
        {
            get => _indications;
            set
            {
                _indications = value;
                RaisePropertyChanged(() => Indications);
            }
        }

        bool _isIndicationsVisible;
        public bool IsIndicationsVisible
        {
            get => _isIndicationsVisible;
            set
            {
                _isIndicationsVisible = value;
                RaisePropertyChanged(() => IsIndicationsVisible);
            }
        }

        string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        string _title2;
        public string Title2
        {
            get => _title2;
            set
            {
                _title2 = value;
                RaisePropertyChanged(() => Title2);
            }
        }

        string _complementText;
        public string ComplementText
        {
            get => _complementText;
            set
            {
                _complementText = value;
                RaisePropertyChanged(() => ComplementText);
            }
        }

        string _underTitle2;
        public string UnderTitle2
        {
            get => _underTitle2;
            set
            {
                _underTitle2 = value;
                RaisePropertyChanged(() => UnderTitle2);
            }
        }

        /// <summary>
        /// Has no backing field of its own; the Information setter raises its change notice too, so
        /// bindings on it stay current.
        /// </summary>
        public bool HasInformations => Information != null;

        Information _information;
        public Information Information
        {
            get => _information;
            set
            {
                _information = value;
                RaisePropertyChanged(() => Information);
                RaisePropertyChanged(() => HasInformations);
            }
        }

        /// <summary>
        /// A new command is built each time the property is read. txt is the tapped button's text,
        /// lower-cased before comparing: "Oui" takes NextYesContent and any other text takes
        /// NextNoContent. The copy sets the other branch to null because the next view models'
        /// Prepare methods test NextNoContent first and fall back to NextYesContent. With both
        /// branches set, a Yes answer could go down the No branch.
        /// </summary>
        public ICommand ButtonTapCommand => new MvxCommand<string>(txt =>
        {
            try
            {
                ContextService.AddLevelBreadCrumbs(txt);

                var question = new YesNoQuestion();
                question.Id = _question.Id;
                question.Information = _question.Information;
                question.YesText = _question.YesText;
                question.NoText = _question.NoText;

                if(!string.IsNullOrEmpty(_question.Description))
                { 
                    question.Description = _question.Description;
                } 

                if (txt.ToLower() == "oui")
                {
                    question.NextYesContent = _question.NextYesContent;
                    question.NextNoContent = null;
                }
                else
                {
                    question.NextNoContent = _question.NextNoContent;
                    question.NextYesContent = null;
                }

                // The last breadcrumb is the one added from txt at the top of this command.
                Trace(" Title level (context) : " + ContextService.BreadCrumbs[ContextService.BreadCrumbs.Count - 1]);
                GoToNextScreen(question); 
                
            }
            catch (Exception ex)
            {
                // Errors are traced and not rethrown, so a failed navigation leaves the user on
                // this page.
                Trace("Exception :"+ex);
            }
        });

        /// <summary>
        /// Does nothing when there is no Information; otherwise it navigates with the Information
        /// object itself as the parameter.
        /// </summary>
        public ICommand InfoTapCommand => new MvxCommand(() =>
        {
            try
            {
                if (Information != null)
                {
                    ContextService.AddLevelBreadCrumbs("information");
                    GoToNextScreen(Information);
                }
            }
            catch (Exception ex)
            {
                Trace("Exception :" + ex);
            }
        });

        /// <summary>
        /// Each parent type keeps the MultipleQuestion in a different property, and the as casts
        /// give null when that property holds another content type. For a YesNoQuestion with
        /// NextNoContent null and a MultipleQuestion in NextYesContent, the Yes branch is used.
        /// Other parameter types leave the field unchanged.
        /// </summary>
        public override void Prepare(object parameter)
        {
            if (parameter is Memo memoparam)
                _mltpQuestions = memoparam.Content as MultipleQuestion;
            else if (parameter is Choice choiceparam)
                _mltpQuestions = choiceparam.ChoiceContent as MultipleQuestion;
            else if (parameter is YesNoQuestion questionParam)
                _mltpQuestions = questionParam.NextNoContent is MultipleQuestion ?
                    questionParam.NextNoContent as MultipleQuestion : questionParam.NextYesContent as MultipleQuestion;
            else if (parameter is MessageContent msgParam)
                _mltpQuestions = msgParam.NextContent as MultipleQuestion;
            else if (parameter is MultipleCollapse multCollapse)
                _mltpQuestions = multCollapse.NextContent as MultipleQuestion;
            else if (parameter is IntroMessage introMessage)
                _mltpQuestions = introMessage.NextContent as MultipleQuestion;
            else if (parameter is ResultMessage resultMessage)
                _mltpQuestions = resultMessage.NextContent as MultipleQuestion;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            menuNavBarViewModel.SelectMemo();
            TitrePage = ContextService.GetPageTitle();
             
            // Only the first question is shown, and it must be a YesNoQuestion; otherwise the cast
            // gives null and the next line throws. First() also throws when Questions is empty.
            Question = _mltpQuestions.Questions.First() as YesNoQuestion;
            Description = Question.Description; 
            Indications = Question.QuestionComplements;
            Information = Question.Information; 
            Title2 = Question.Title2; 
            // The heading comes from the containing MultipleQuestion, while Title2 and the other
            // texts come from the question.
            Title = _mltpQuestions.Title;
            ComplementText = Question.ComplementText; 
            UnderTitle2 = Question.UnderTitle2;
        }
    }
}
