/*
 * Wraps a picker step in a view model that holds either a list of yes/no item view models or the
 * content to go to next. Which one is filled depends on the constructor: a plain question list, a
 * Content, or a PickerQuestion whose next content is inspected. Each wrapped question becomes an
 * ItemYesNoQuestionViewModel, which starts disabled.
 */
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Controls;
using System;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemPickerQuestionViewModel : ItemQuestionViewModel
    {

        #region Fields
        CustomObservableCollection<ItemYesNoQuestionViewModel> _questions;
        Entity _nextContent;
        #endregion

        #region Properties

        public CustomObservableCollection<ItemYesNoQuestionViewModel> Questions
        {
            get { return _questions; }
            set
            {
                _questions = value;
                RaisePropertyChanged(nameof(Questions));
            }
        }

        public Entity NextContent
        {
            get { return _nextContent; }
            set
            {
                _nextContent = value;
                RaisePropertyChanged(nameof(NextContent));
            }
        }
        #endregion


        /// <summary>
        /// The list must not be null, because it is enumerated directly. NextContent is left unset.
        /// </summary>
        public ItemPickerQuestionViewModel(List<YesNoQuestion> questions)
        {
            Questions = new CustomObservableCollection<ItemYesNoQuestionViewModel>();
            foreach (YesNoQuestion item in questions)
            {
                Questions.Add(new ItemYesNoQuestionViewModel(item));
            }
        }

        /// <summary>
        /// Only NextContent is set here, so Questions stays null.
        /// </summary>
        public ItemPickerQuestionViewModel(Content content)
        {
            NextContent = content;
        }

        public ItemPickerQuestionViewModel(PickerQuestion question)
        {
            // An exception while building, such as a null next content, reaches the caller
            // rather than leaving the item partly filled.
            try{
                Description = question.Description;
                // This is an exact type match, so a type derived from MultipleQuestion takes the
                // else branch.
                if (question.PickerNextContent.GetType() == typeof(MultipleQuestion))
                {
                    Questions = new CustomObservableCollection<ItemYesNoQuestionViewModel>();
                    foreach (Question item in (question.PickerNextContent as MultipleQuestion).Questions)
                    {
                        // Each child must be a YesNoQuestion. Otherwise the as cast yields null,
                        // and the child constructor throws when it reads the Id.
                        Questions.Add(new ItemYesNoQuestionViewModel(item as YesNoQuestion));
                    }
                    // Exactly one of Questions and NextContent is non-null after this constructor,
                    // whichever branch runs.
                    NextContent = null;
                }
                else
                {
                    Questions = null;
                    // NextContent holds the picker question itself, not its PickerNextContent.
                    NextContent = question;

                }
            } catch (Exception){ throw; }
        }
    }
}
