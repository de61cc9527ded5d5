/*
 * Drives a two-level yes/no screen. A first question's answer picks which list of follow-up
 * questions is shown, and the follow-ups are enabled one at a time. Static callbacks on the item
 * view models route changes back here. A change to the first question rebuilds the list through
 * UpdateQuestions. A change to a follow-up runs ComputeChangedData, which recomputes which items
 * stay enabled and whether validate is allowed. On validate, the first enabled item whose chosen
 * answer has content becomes the next screen's parameter.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.Template
{
	public class YesNoRefreshViewModel : PageViewModel
	{
		private MultipleQuestion _content;

		private ItemYesNoRefreshQuestionViewModel _firstQuestion;
		public ItemYesNoRefreshQuestionViewModel FirstQuestion
		{
			get { return _firstQuestion; }
			set { _firstQuestion = value; RaisePropertyChanged(nameof(FirstQuestion)); }
		}

		private ObservableCollection<ItemYesNoQuestionViewModel> _questions;
		public ObservableCollection<ItemYesNoQuestionViewModel> Questions
		{
			get { return _questions; }
			set { _questions = value; RaisePropertyChanged(nameof(Questions)); }
		}

		private bool _isValidateEnabled;
		public bool IsValidateEnabled
		{
			get { return _isValidateEnabled; }
			set
			{
				_isValidateEnabled = value;
				RaisePropertyChanged(nameof(IsValidateEnabled));
			}
		}

		private double _validateOpacity;
		public double ValidateOpacity
		{
			get { return _validateOpacity; }
			set
			{
				_validateOpacity = value;
				RaisePropertyChanged(nameof(ValidateOpacity));
			}
		}
		private Entity _nextParam;
		public Entity NextParam
		{
			get { return _nextParam; }
			set
			{
				_nextParam = value;
				RaisePropertyChanged(nameof(NextParam));
			}
		}

		/// <summary>
		/// Set to true in Initialize when the breadcrumbs hold exactly one level.
		/// </summary>
		public bool IsFirstLevel = false;

		public ICommand GoNextScreenCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// Null when no enabled item has an answer that leads to content; nothing is
					// pushed and the screen stays.
					NextParam = GetDataForNextScreen();

					if (NextParam != null)
					{
						// The current title is pushed as a breadcrumb before navigating, so the
						// next screen sees one more level.
						ContextService.AddLevelBreadCrumbs(TitrePage);
						GoToNextScreen(NextParam);
					}
				});
			}
		}

		public override void Prepare(object parameter)
		{
			// The parameter must not be null. Only a Memo's content is taken, and Initialize reads
			// the first question of _content.
			if (parameter.GetType() == typeof(Memo))
			{
				Memo memo = parameter as Memo;
				_content = (memo.Content as MultipleQuestion);

			}
		}

		public override void ViewAppearing()
		{
			ItemYesNoQuestionViewModel.OnItemChanged = ComputeChangedData;
			ItemYesNoRefreshQuestionViewModel.OnItemChanged = UpdateQuestions;
			base.ViewAppearing();
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			topNavBarViewModel.IsCrossVisible = false;
			topNavBarViewModel.IsArrowVisible = false;

			// These callbacks are static: the screen takes them when it is initialized and again
			// each time it appears, so the screen on top receives the item changes.
			ItemYesNoQuestionViewModel.OnItemChanged = ComputeChangedData;
			ItemYesNoRefreshQuestionViewModel.OnItemChanged = UpdateQuestions;

			if (ContextService.BreadCrumbs.Count == 1)
			{
				IsFirstLevel = true;
			}

			MenuNavBarViewModel.SelectCotation();

			TitrePage = ContextService.GetPageTitle();

			// The memo's first question is wrapped in the refresh item, whose YesQuestions and
			// NoQuestions lists feed Questions.
			FirstQuestion = new ItemYesNoRefreshQuestionViewModel(_content.Questions.First() as YesNoQuestion);

			// The screen starts on the no list with its first item enabled, and validate stays off
			// until an answer with content is given.
			UpdateQuestions(false);
			DisableValidate();
		}

		private YesNoQuestion GetDataForNextScreen()
		{
			Trace($"GetDataForNextScreen : begins");

			// count is a nullable int. When Questions is null, i < count is false and the loop
			// does not run.
			var count = Questions?.Count;

			for (var i = 0; i < count; i++)
			{
				var item = Questions.ElementAt(i);

				// An item qualifies only if it is enabled and its selected answer has content; an
				// answer with null content is passed over.
				bool isValidNoContent = item.IsNoSelected && item.NoContent != null;
				bool isValidYesContent = item.IsYesSelected && item.YesContent != null;

				if (item.IsEnabled && (isValidNoContent || isValidYesContent))
				{
					if(isValidYesContent)
					{
						Trace($"GetDataForNextScreen : ends with yes content");
					}

					if(isValidNoContent)
					{
						Trace($"GetDataForNextScreen : ends with no content");
					}

					// The copy keeps only the branch of the selected answer, so the next screen
					// receives a single way forward.
					return new YesNoQuestion
					{
						Id = item.Id,
						Description = item.Description,
						Information = item.Information,
						NextYesContent = isValidYesContent ? item.YesContent : null,
						NextNoContent = isValidNoContent ? item.NoContent : null,
						YesText = item.YesText,
						NoText = item.NoText
					};
				}
			}

			Trace($"GetDataForNextScreen : ends with null");

			return null;
		}

		private void ComputeChangedData()
		{
			Trace($"ComputeChangedData : begins");

			var count = Questions?.Count;

			for (var i = 0; i < count; i++)
			{
				var item = Questions.ElementAt(i);

				// An answer with no content continues the chain: validate goes off and the next
				// item is enabled, then everything after it is cleared and the scan stops. For
				// example, with four items, an empty answer on item 0 enables item 1 and disables
				// and flushes items 2 and 3.
				if ((item.IsYesSelected && item.YesContent == null) ||
					item.IsNoSelected && item.NoContent == null)
				{
					DisableValidate();

					if (EnableNextOfElementIndex(i))
					{
						DisabledNextOfElementIndex(i + 1);
						break;
					}
				}

				// An answer with content ends the chain: validate is enabled and every later item
				// is disabled and flushed. For example, with four items, item 1 answered with
				// content clears items 2 and 3.
				if ((item.IsYesSelected && item.YesContent != null) ||
					(item.IsNoSelected && item.NoContent != null))
				{
					EnableValidate();
					DisabledNextOfElementIndex(i);
					break;
				}
			}

			Trace($"ComputeChangedData : ends");
		}

		private bool EnableNextOfElementIndex(int index)
		{
			// True only when a next item exists and is currently disabled. With a null list, Count
			// - 1 is null and the comparison is false.
			if (index < Questions?.Count - 1 &&
				!Questions.ElementAt(index + 1).IsEnabled)
			{
				EnableComponent(Questions.ElementAt(index + 1));

				return true;
			}

			return false;
		}

		private void DisabledNextOfElementIndex(int index)
		{
			// Does nothing for the last index or a null list.
			if (index < Questions?.Count - 1)
			{
				for (int i = index + 1; i < Questions.Count; i++)
				{
					DisableComponent(Questions.ElementAt(i));
				}
			}
		}

		private void EnableComponent(ItemYesNoQuestionViewModel item)
		{
			item.Enable();

			// Validate is turned off each time an item is enabled, since the newly enabled
			// question has no answer yet.
			DisableValidate();
		}

		private void DisableComponent(ItemYesNoQuestionViewModel item)
		{
			item.Disable();
			item.Flush();
		}

		private void EnableValidate()
		{
			IsValidateEnabled = true;
			ValidateOpacity = 1;
		}

		private void DisableValidate()
		{
			IsValidateEnabled = false;
			// Validate is dimmed rather than hidden; EnableValidate restores full opacity.
			ValidateOpacity = 0.19;
		}

		private void UpdateQuestions(bool yesSelected)
		{
			int count;

			// The outgoing items are disabled and flushed before the list is replaced, so they do
			// not stay enabled.
			if (Questions != null && Questions.Count() > 0)
			{
				foreach (ItemYesNoQuestionViewModel question in Questions)
				{
					DisableComponent(question);
				}
			}

			Questions = new ObservableCollection<ItemYesNoQuestionViewModel>();

			count = 0;

			if (yesSelected)
			{
				foreach (ItemYesNoQuestionViewModel question in FirstQuestion.YesQuestions)
				{
					count++;

					// Ids are numbered from 1 in list order. For example, the second item gets
					// question2yes, question2no and question2info.
					question.AutomationIdYes = "question" + count.ToString() + "yes";
					question.AutomationIdNo = "question" + count.ToString() + "no";
					question.InfoAutomationId = $"question{count}info";

					Questions.Add(question);
				}

				// First throws if the yes list is empty. Enabling the first item also turns
				// validate off.
				EnableComponent(Questions.First());
			}
			else
			{
				foreach (ItemYesNoQuestionViewModel question in FirstQuestion.NoQuestions)
				{
					count++;

					question.AutomationIdYes = "question" + count.ToString() + "yes";
					question.AutomationIdNo = "question" + count.ToString() + "no";
					question.InfoAutomationId = $"question{count}info";

					Questions.Add(question);
				}

				// The same applies to the no list: it must not be empty.
				EnableComponent(Questions.First());
			}
		}
	}
}
