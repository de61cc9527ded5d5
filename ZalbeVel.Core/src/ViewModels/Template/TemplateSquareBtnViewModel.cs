/*
 * Drives a screen that shows up to four icon buttons, one per choice of a MultipleChoice taken
 * from a Memo. Prepare keeps the content, the memo's short name and the content's title.
 * Initialize fills four fixed slots in order from the choice list, each with its own IconChoice,
 * label, icon string and visibility flag. GoToChoiceCommand navigates with whichever Choice the
 * pressed button passes in.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;
using Xamarin.Forms;
using System.Windows.Input;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateSquareBtnViewModel : PageViewModel
    {
        #region member
        /// <summary>
        /// Only Prepare sets it, and only for a Memo; any other parameter leaves it null, and
        /// Initialize then throws when it reads the choices.
        /// </summary>
        private MultipleChoice _content;

        /// <summary>
        /// _name becomes the page title and _subName the subtitle, so this screen's title comes
        /// from the memo's short name rather than from ContextService.GetPageTitle as in the other
        /// template screens.
        /// </summary>
        private string _name;
        private string _subName;


        private string _subTitle;

        private IconChoice _FirstChoice;

        private IconChoice _SecondChoice;

        private IconChoice _ThirdChoice;

        private IconChoice _FourthChoice;

        private string _FirstChoiceTxt;

        private string _SecondChoiceTxt;

        private string _ThirdChoiceTxt;

        private string _FourthChoiceTxt;

        private bool _IsFirstChoiceVisible;

        private bool _IsSecondChoiceVisible;

        private bool _IsThirdChoiceVisible;

        private bool _IsFourthChoiceVisible;

        private string _BtnFirstChoice;

        private string _BtnSecondChoice;

        private string _BtnThirdChoice;

        private string _BtnFourthChoice;

        private Thickness _PaddingBoutons;


        #endregion

        #region properties
        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        public IconChoice FirstChoice
        {
            get => _FirstChoice;
            set
            {
                _FirstChoice = value;
                RaisePropertyChanged(() => FirstChoice);
            }
        }

        public IconChoice SecondChoice
        {
            get => _SecondChoice;
            set
            {
                _SecondChoice = value;
                RaisePropertyChanged(() => SecondChoice);
            }
        }

        public IconChoice ThirdChoice
        {
            get => _ThirdChoice;
            set
            {
                _ThirdChoice = value;
                RaisePropertyChanged(() => ThirdChoice);
            }
        }

        public IconChoice FourthChoice
        {
            get => _FourthChoice;
            set
            {
                _FourthChoice = value;
                RaisePropertyChanged(() => FourthChoice);
            }
        }

        /// <summary>
        /// Unlike the IconChoice properties, the label, visibility, icon and padding setters raise
        /// no change notification, so a bound view is not told when they change.
        /// </summary>
        public string FirstChoiceTxt
        {
            get => _FirstChoiceTxt;
            set
            {
                _FirstChoiceTxt = value;
            }
        }
        public string SecondChoiceTxt
        {
            get => _SecondChoiceTxt;
            set
            {
                _SecondChoiceTxt = value;
            }
        }
        public string ThirdChoiceTxt
        {
            get => _ThirdChoiceTxt;
            set
            {
                _ThirdChoiceTxt = value;
            }
        }
        public string FourthChoiceTxt
        {
            get => _FourthChoiceTxt;
            set
            {
                _FourthChoiceTxt = value;
            }
        }

        public bool IsFirstChoiceVisible
        {
            get => _IsFirstChoiceVisible;
            set
            {
                _IsFirstChoiceVisible = value;
            }
        }
        public bool IsSecondChoiceVisible
        {
            get => _IsSecondChoiceVisible;
            set
            {
                _IsSecondChoiceVisible = value;
            }
        }
        public bool IsThirdChoiceVisible
        {
            get => _IsThirdChoiceVisible;
            set
            {
                _IsThirdChoiceVisible = value;
            }
        }
        public bool IsFourthChoiceVisible
        {
            get => _IsFourthChoiceVisible;
            set
            {
                _IsFourthChoiceVisible = value;
            }
        }
        public string BtnFirstChoice
        {
            get => _BtnFirstChoice;
            set
            {
                _BtnFirstChoice = value;
            }
        }

        public string BtnSecondChoice
        {
            get => _BtnSecondChoice;
            set
            {
                _BtnSecondChoice = value;
            }
        }
        public string BtnThirdChoice
        {
            get => _BtnThirdChoice;
            set
            {
                _BtnThirdChoice = value;
            }
        }
        public string BtnFourthChoice
        {
            get => _BtnFourthChoice;
            set
            {
                _BtnFourthChoice = value;
            }
        }

        public Thickness PaddingBoutons
        {
            get => _PaddingBoutons;
            set
            {
                _PaddingBoutons = value;
            }
        }

        #endregion

        #region commands

        /// <summary>
        /// Receives the Choice bound to the pressed button. Its description becomes the breadcrumb
        /// and the choice itself is the navigation parameter, which a target such as
        /// TemplateQuestionListViewModel's Prepare unwraps through ChoiceContent. A null parameter
        /// throws at the description read.
        /// </summary>
        public ICommand GoToChoiceCommand
        {
            get => new MvxCommand<Choice>(
                (Choice choice) =>
                {
                    Trace("GoToChoiceCommand called");
                    ContextService.AddLevelBreadCrumbs(choice.Description);
                    GoToNextScreen(choice);
                });
        }

        #endregion

        #region public
        /// <summary>
        /// Any parameter that is not exactly a Memo is ignored. The title is read from _content at
        /// once, so a Memo whose content is not a MultipleChoice throws here.
        /// </summary>
        public override void Prepare(object parameter)
        {
            if (parameter.GetType() == typeof(Memo))
            {
                Memo memo = parameter as Memo;
                _content = memo.Content as MultipleChoice;
                _name = memo.ShortName;
                _subName = _content.Title;
            }
        }

        public override async System.Threading.Tasks.Task Initialize()
        {

            await base.Initialize();
            menuNavBarViewModel.SelectMemo();
            // Xamarin.Forms reads these four values as left, top, right and bottom.
            PaddingBoutons = new Thickness(12, 15, 12, 15);

            Trace("Initialize : setting page title & subtitle");
            TitrePage = _name;
            SubTitle = _subName;


            // The backing fields are written directly; every slot starts hidden and is shown below
            // only if a choice fills it.
            _IsFirstChoiceVisible = false;
            _IsSecondChoiceVisible = false;
            _IsThirdChoiceVisible = false;
            _IsFourthChoiceVisible = false;


            //Chargement des choix 
            var items = new List<Choice>(_content.Choices);
            // Any exception inside is traced with its text and then rethrown, so the failure still
            // reaches the caller.
            try
            {
                if (items != null)
                {
                    if (items.Count > 0)
                    {
                        // Slots are filled by position: a null entry leaves its slot hidden while
                        // later slots are still filled, and choices past the fourth are ignored.
                        // Example: three choices with the second one null show buttons one and
                        // three.
                        if (items[0] != null)
                        {
                            _IsFirstChoiceVisible = true;
                            // The entry is cast with as, so each choice must be an IconChoice; any
                            // other kind gives null and the Description read on the next line
                            // throws into the catch.
                            FirstChoice = items[0] as IconChoice;
                            FirstChoiceTxt = FirstChoice.Description;
                            // StyleService.GetIcon maps the choice's Icon to the string kept in
                            // BtnFirstChoice; the other three slots follow the same steps.
                            BtnFirstChoice = StyleService.GetIcon(FirstChoice.Icon);
                        }


                        if (items.Count > 1 && items[1] != null)
                        {
                            _IsSecondChoiceVisible = true;
                            SecondChoice = items[1] as IconChoice;
                            SecondChoiceTxt = SecondChoice.Description;
                            BtnSecondChoice = StyleService.GetIcon(SecondChoice.Icon);
                        }

                        if (items.Count > 2 && items[2] != null)
                        {
                            _IsThirdChoiceVisible = true;
                            ThirdChoice = items[2] as IconChoice;
                            ThirdChoiceTxt = ThirdChoice.Description;
                            BtnThirdChoice = StyleService.GetIcon(ThirdChoice.Icon);
                        }

                        if (items.Count > 3 && items[3] != null)
                        {
                            _IsFourthChoiceVisible = true;
                            FourthChoice = items[3] as IconChoice;
                            FourthChoiceTxt = FourthChoice.Description;
                            BtnFourthChoice = StyleService.GetIcon(FourthChoice.Icon);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace("Exception" + e);
                throw;
            }
        }
        #endregion
    }
}
