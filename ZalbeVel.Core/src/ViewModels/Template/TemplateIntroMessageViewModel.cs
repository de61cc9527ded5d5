/*
 * Shows an IntroMessage's titles and lets the main button move on to its next content. Prepare
 * takes the IntroMessage from the parent node, Initialize copies its five titles into bindable
 * properties, and CommandMainBtn navigates with the IntroMessage as the parameter.
 */
using System;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateIntroMessageViewModel : PageViewModel
    {
        IntroMessage _introMessage;

        string _titre1;
        public string Titre1
        {
            get => _titre1;
            set
            {
                _titre1 = value;
                RaisePropertyChanged(() => Titre1);
            }
        }
        string _titre2;
        public string Titre2
        {
            get => _titre2;
            set
            {
                _titre2 = value;
                RaisePropertyChanged(() => Titre2);
            }
        }
        string _titre3;
        public string Titre3
        {
            get => _titre3;
            set
            {
                _titre3 = value;
                RaisePropertyChanged(() => Titre3);
            }
        }
        string _titre4;
        public string Titre4
        {
            get => _titre4;
            set
            {
                _titre4 = value;
                RaisePropertyChanged(() => Titre4);
            }
        }
        FormattedString _titre5;
        public FormattedString Titre5
        {
            get => _titre5;
            set
            {
                _titre5 = value;
                RaisePropertyChanged(() => Titre5);
            }
        }
        /// <summary>
        /// Navigates only when there is next content, and passes the IntroMessage itself so the
        /// next screen's Prepare can read its NextContent, as TemplateIndicationsQuestionViewModel
        /// does. The breadcrumb is the current page title, not a button text.
        /// </summary>
        public ICommand CommandMainBtn => new MvxCommand(() =>
        {
            try
            {
                if (_introMessage.NextContent != null)
                {
                    ContextService.AddLevelBreadCrumbs(TitrePage);
                    GoToNextScreen(_introMessage); 
                }
            }
            catch (Exception ex)
            {
                Trace("Exception :"+ex);
            }
        });

        /// <summary>
        /// Only MessageContent, Choice and MultipleCollapse parents are handled. Other types, or
        /// content that is not an IntroMessage, leave the field null, and Initialize then throws.
        /// </summary>
        public override void Prepare(object parameter)
        {
            if (parameter is MessageContent message)
                _introMessage = message.NextContent as IntroMessage;
            else if (parameter is Choice choice)
                _introMessage = choice.ChoiceContent as IntroMessage;
            else if (parameter is MultipleCollapse collapse)
                _introMessage = collapse.NextContent as IntroMessage;
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
            menuNavBarViewModel.SelectMemo();
            TitrePage = ContextService.GetPageTitle();
            Titre1 = _introMessage.Title;
            Titre2 = _introMessage.Titre2;
            Titre3 = _introMessage.Titre3;
            Titre4 = _introMessage.Titre4;
            // Only the fifth title becomes a bold-formatted FormattedString; the other four bind
            // as plain strings.
            Titre5 = StyleService.FormatBold(_introMessage.Titre5, 16);
        }
    }
}
