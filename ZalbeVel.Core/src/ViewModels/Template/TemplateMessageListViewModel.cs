/*
 * Shows a MessageList: a title, a subtitle, numbered items and a button that leads on. Prepare
 * takes the MessageList from the parent node, and Initialize fills the bindable properties.
 * CommandMainBtn navigates with the MessageList as the parameter and sends a statistic for one
 * button.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateMessageListViewModel : PageViewModel
    {
        MessageList _parameter;

        string _messageTitle;
        public string MessageTitle
        {
            get => _messageTitle;
            set
            {
                _messageTitle = value;
                RaisePropertyChanged(() => MessageTitle);
            }
        }

        string _messageSubTitle;
        public string MessageSubTitle
        {
            get => _messageSubTitle;
            set
            {
                _messageSubTitle = value;
                RaisePropertyChanged(() => MessageSubTitle);
            }
        }

        List<ItemLabelInfoViewModel> _items;
        public List<ItemLabelInfoViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        string _buttonText;
        public string ButtonText
        {
            get => _buttonText;
            set
            {
                _buttonText = value;
                RaisePropertyChanged(() => ButtonText);
            }
        }

        /// <summary>
        /// Runs only when there is next content. Passing _parameter lets the next screen read its
        /// NextContent; TemplateMessageViewModel's Prepare, for example, reads a MessageList's
        /// NextContent as a MessageContent.
        /// </summary>
        public ICommand CommandMainBtn => new MvxCommand(() =>
        {
            try
            {
                if (_parameter.NextContent != null)
                {
                    ContextService.AddLevelBreadCrumbs(ButtonText);
                    GoToNextScreen(_parameter);

                    //Stats mock
                    if (ContextService.TitleFirstLevel.ToLower() == "assistants médicaux" && ButtonText.ToLower() == "montants des aides")
                    {
                        // Both texts are compared lower-cased, so the button matches in any letter
                        // case; the statistic is sent after navigating.
                        statisticsService.SendStat(statisticsService.PatternSecondLevel + "Montants des aides");
                    }
                }
            }
            catch (Exception ex)
            {
                Trace("Exception :"+ex);
            }
        });

        /// <summary>
        /// For a YesNoQuestion the No branch is used whenever it is a MessageList.
        /// TemplateIndicationsQuestionViewModel sets the unchosen branch to null, so the answer
        /// decides. Unhandled types leave the field null.
        /// </summary>
        public override void Prepare(object param)
        {
            if (param is Memo memo)
                _parameter = memo.Content as MessageList;
            else if (param is Choice choice)
                _parameter = choice.ChoiceContent as MessageList;
            else if (param is MessageContent message)
                _parameter = message.NextContent as MessageList;
            else if (param is MultipleCollapse collapse)
                _parameter = collapse.NextContent as MessageList;
            else if (param is YesNoQuestion yesNo)
                _parameter = yesNo.NextNoContent is MessageList ?
                    yesNo.NextNoContent as MessageList : yesNo.NextYesContent as MessageList;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            TitrePage = ContextService.GetPageTitle();
            MessageTitle = _parameter.Title;
            MessageSubTitle = _parameter.SubTitle;
            Items = new List<ItemLabelInfoViewModel>();
            // Numbering starts at 1 and follows the order of _parameter.Items: three items get 1,
            // 2 and 3.
            var count = 1;
            foreach (var tuple in _parameter.Items)
            {
                Items.Add(new ItemLabelInfoViewModel(tuple, count));
                count++;
            }
            // CommandMainBtn reads ButtonText for the breadcrumb and for the statistic check.
            ButtonText = _parameter.ButtonText;
        }
    }
}
