/*
 * Shows a MessageContent: a title, bold-formatted text, an optional list of result items, a main
 * button and an optional second button. Prepare finds the MessageContent in the parent node the
 * user came from. Initialize sets fixed margins, the item list with its height, and the texts.
 * CommandMainBtn moves on with this MessageContent as the parameter. CommandOptBtn wraps the
 * optional content in a new MessageContent so the next screen can read it through NextContent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateMessageViewModel : PageViewModel
    {
        MessageContent _parameter;
        private readonly IMockService _mockService;

        public TemplateMessageViewModel()
        {
            // Resolved from the MvvmCross IoC container when the view model is created; it
            // supplies the optional button's fallback content.
            _mockService = Mvx.IoCProvider.Resolve<IMockService>();
        }

        #region getters/setters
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

        FormattedString _messageText;
        public FormattedString MessageText
        {
            get => _messageText;
            set
            {
                _messageText = value;
                RaisePropertyChanged(() => MessageText);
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

        string _optionalButtonText;
        public string OptionalButtonText
        {
            get => _optionalButtonText;
            set
            {
                _optionalButtonText = value;
                RaisePropertyChanged(() => OptionalButtonText);
            }
        }

        Thickness _marginMessageTitle;
        public Thickness MarginMessageTitle
        {
            get => _marginMessageTitle;
            set
            {
                _marginMessageTitle = value;
                RaisePropertyChanged(() => MarginMessageTitle);
            }
        }

        Thickness _marginMessageText;
        public Thickness MarginMessageText
        {
            get => _marginMessageText;
            set
            {
                _marginMessageText = value;
                RaisePropertyChanged(() => MarginMessageText);
            }
        }

        Thickness _marginParentStack;
        public Thickness MarginParentStack
        {
            get => _marginParentStack;
            set
            {
                _marginParentStack = value;
                RaisePropertyChanged(() => MarginParentStack);
            }
        }
        Thickness _marginButtonView;
        public Thickness MarginButtonView
        {
            get => _marginButtonView;
            set
            {
                _marginButtonView = value;
                RaisePropertyChanged(() => MarginButtonView);
            }
        }

        private List<ItemResultTemplateViewModel> _items;
        public List<ItemResultTemplateViewModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        private bool _hasItems;
        public bool HasItems
        {
            get => _hasItems;
            set
            {
                _hasItems = value;
                RaisePropertyChanged(() => HasItems);
            }
        }

        private int _heightList;
        public int HeightList
        {
            get => _heightList;
            set
            {
                _heightList = value;
                RaisePropertyChanged(() => HeightList);
            }
        }

        #endregion

        #region commandes

        /// <summary>
        /// Runs only when there is next content, and passes the MessageContent itself so the next
        /// view model reads its NextContent, as this class's own Prepare does for a MessageContent
        /// parent. The statistic is sent after navigating, when the lower-cased first-level title
        /// and button text both match.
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
        /// Next screens read content from a parent's NextContent, so the optional content is
        /// wrapped in a new MessageContent rather than passed alone. With no optional content, only
        /// one pair of first-level title and button text gets content from
        /// _mockService.GetEligObj() plus a statistic; any other case does nothing.
        /// </summary>
        public ICommand CommandOptBtn => new MvxCommand(() =>
        {
            try
            {
                var msgCont = new MessageContent();
                if (_parameter.OptionalContent != null)
                {
                    msgCont.NextContent = _parameter.OptionalContent;
                    ContextService.AddLevelBreadCrumbs(OptionalButtonText);
                    GoToNextScreen(msgCont);
                }
                //mock
                else if (ContextService.TitleFirstLevel.ToLower() == "assistants médicaux" && OptionalButtonText.ToLower() == "eligibilité et objectifs")
                {
                    statisticsService.SendStat(statisticsService.PatternSecondLevel + "Éligibilité et objectifs");
                    msgCont.NextContent = _mockService.GetEligObj();
                    ContextService.AddLevelBreadCrumbs(OptionalButtonText);
                    GoToNextScreen(msgCont);
                }
            }
            catch (Exception ex)
            {
                Trace("Exception :"+ex);
            }
        });

        #endregion

        /// <summary>
        /// A MessageContent or MessageList parent gives its NextContent, so message screens can
        /// chain. For a YesNoQuestion the No branch is used when it is a MessageContent, else the
        /// Yes branch. Other types leave the field null, and Initialize then throws.
        /// </summary>
        public override void Prepare(object param)
        {
            //Choice, Memo, MsgCont, MsgList et MultCollapse.. (parents)
            if (param is Memo memo)
                _parameter = memo.Content as MessageContent;
            else if (param is Choice choice)
                _parameter = choice.ChoiceContent as MessageContent;
            else if (param is MessageContent message)
                _parameter = message.NextContent as MessageContent;
            else if (param is MessageList messageList)
                _parameter = messageList.NextContent as MessageContent;
            else if (param is MultipleCollapse collapse)
                _parameter = collapse.NextContent as MessageContent;
            else if (param is YesNoQuestion yesNo)
                _parameter = yesNo.NextNoContent is MessageContent ?
                    yesNo.NextNoContent as MessageContent : yesNo.NextYesContent as MessageContent;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Thickness takes left, top, right and bottom; these margins are fixed and do not
            // depend on the content.
            MarginParentStack = new Thickness(0, 0, 0, 15); 
            MarginMessageTitle = new Thickness(30, 20, 30, 0); 
            MarginMessageText = new Thickness(30,20,30,20);
            MarginButtonView = new Thickness(25,0,25,25);
            // HasItems stays false unless Items is non-null; an empty non-null list still sets it
            // to true, with a height of 0.
            HasItems = false;
   
            TitrePage = ContextService.GetPageTitle();

            // Typed as the base cell ItemResultTemplateViewModel but filled with
            // ItemMeasureResultTemplateViewModel cells.
            Items = new List<ItemResultTemplateViewModel>();

            if (_parameter.Items != null)
            {
                foreach (var tuple in _parameter.Items)
                {
                    Items.Add(new ItemMeasureResultTemplateViewModel(tuple));
                }
                HasItems = true; 
                // A fixed 45 per row: 4 items give a list height of 180.
                HeightList = _parameter.Items.Count * 45;
            }

            MessageTitle = _parameter.Title;
            // The description becomes a bold-formatted FormattedString through StyleService, while
            // the title binds as a plain string.
            MessageText = StyleService.FormatBold(_parameter.Description, 16); 
            ButtonText = _parameter.ButtonText;
            // The commands need both button texts: ButtonText for the breadcrumb and statistic,
            // and OptionalButtonText for the breadcrumb and fallback check.
            OptionalButtonText = _parameter.OptionalButtonText;
        }
    }
}
