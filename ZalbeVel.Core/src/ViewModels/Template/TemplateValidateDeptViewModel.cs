/*
 * View model for a question step that confirms the department. Prepare takes the multiple question
 * behind the yes/no question passed by the previous screen. Initialize then shows that question's
 * first entry, builds the suggestion list from the stored contacts and preselects the entry for
 * the current department code. On validation the department becomes a breadcrumb level and a copy
 * of the question is built. The tension service decides whether the copy keeps only its yes branch
 * or only its no branch, and the copy is sent to the next screen. Prepare must run before
 * Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template
{
	public class TemplateValidateDeptViewModel : PageViewModel
	{
		private MultipleQuestion _mltpQuestions;

		private IDataService _dataService;
		private IAMService _deptTensionService;

		private string _numDept;

		private YesNoQuestion _question;
		public YesNoQuestion Question
		{
			get { return _question; }
			set
			{
				_question = value;
				RaisePropertyChanged(nameof(Question));
			}
		}

		private string _questionText;
		public string QuestionText
		{
			get { return _questionText; }
			set
			{ 
				_questionText = value;
				RaisePropertyChanged(() => QuestionText);
			}
		}

		private string _deptText;

		public string DeptText
		{
			get { return _deptText; }
			set
			{
				_deptText = value;
				RaisePropertyChanged(nameof(DeptText));
			}
		}

		private CPAMcode _selectedItem;

		public CPAMcode SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				RaisePropertyChanged(nameof(SelectedItem));
			}
		}

		private bool _deptSelected;

		public bool DeptSelected
		{
			get { return _deptSelected; }
			set
			{
				_deptSelected = value;
				RaisePropertyChanged(nameof(DeptSelected));
			}
		}

		private bool _underListVisible;
		public bool UnderListVisible
		{
			get { return _underListVisible; }
			set
			{
				_underListVisible = value;
				RaisePropertyChanged(nameof(UnderListVisible));
			}
		}

		/// <summary>
		/// Assigning it raises no change notification; Initialize sets it before reading it back to
		/// find the preselected entry.
		/// </summary>
		public IEnumerable _Suggestions;
		public IEnumerable Suggestions
		{
			get { return _Suggestions; }
			set { _Suggestions = value; }
		}

		public TemplateValidateDeptViewModel()
		{
			_dataService = Mvx.IoCProvider.Resolve<IDataService>();
			_deptTensionService = Mvx.IoCProvider.Resolve<IAMService>();
		}
		private Command<string> _cellSelectedCommand;
		public Command<string> CellSelectedCommand
		{
			get
			{
				return _cellSelectedCommand ?? (_cellSelectedCommand = new Command<string>((parameter) =>
				{
					Trace($"SelectedItem item{SelectedItem?.ToString()}");
				}));
			}
		}
		public ICommand ValidateCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					// Uses the department of SelectedItem, which Initialize sets from the current
					// department code.
					CheckDeptTensionAndNavigate(SelectedItem.NumDepartement);
				});
			}
		}

		public override void Prepare(object parameter)
		{
			// The parameter is dereferenced, so it must not be null. Only a YesNoQuestion fills
			// _mltpQuestions, which Initialize then reads.
			if (parameter.GetType() == typeof(YesNoQuestion))
			{
				YesNoQuestion tmp = parameter as YesNoQuestion;
				// The yes branch is preferred and the no branch is used only when the yes branch
				// is null. The as cast gives null when the branch is not a MultipleQuestion.
				_mltpQuestions = (tmp.NextYesContent ?? tmp.NextNoContent) as MultipleQuestion;
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			TitrePage = ContextService.GetPageTitle();

			menuNavBarViewModel.SelectMemo();

			// Only the first entry of the multiple question is shown, and it must be a
			// YesNoQuestion.
			Question = _mltpQuestions.Questions.First() as YesNoQuestion;

			Suggestions = GetAllOrganism(_dataService);

			_numDept = _dataService.GetCurrentDeptCode();
			// First throws when no suggestion carries the current department code, so the stored
			// contacts must include that department.
			SelectedItem = Suggestions.Cast<CPAMcode>().Where(x=>x.NumDepartement == _numDept).First();

			DeptText = SelectedItem.Libelle;

			QuestionText = Question.Description;
		}

		/// <summary>
		/// Builds one suggestion per distinct organism, zip code and department triple; two
		/// contacts sharing all three yield one entry. Also fills the lists of the settings and
		/// change of department screens.
		/// </summary>
		internal static ObservableCollection<CPAMcode> GetAllOrganism(IDataService dataService)
		{
			ObservableCollection<CPAMcode> codes = new ObservableCollection<CPAMcode>();
			List<Contact> contacts = dataService.GetAllContacts();

			foreach (Contact contact in contacts)
			{
				CPAMcode cpamCode = new CPAMcode()
				{
					NumDepartement = contact.DepartmentCode,
					CodePostal = contact.ZipCode,
					OrganismeCPAM = contact.OrganismCPAM
				};

				// Each contact is compared with every entry kept so far, and the first contact of
				// a triple fixes its position. For example, contacts A, B, A give two entries in
				// the order A, B.
				bool alreadyExists =
					codes.Any(element =>
							  element.OrganismeCPAM == cpamCode.OrganismeCPAM &&
							  element.CodePostal == cpamCode.CodePostal &&
							  element.NumDepartement == cpamCode.NumDepartement);
				if (!alreadyExists)
				{
					codes.Add(cpamCode);
				}
			}

			return codes;
		}

		private void CheckDeptTensionAndNavigate(string dept)
		{
			// The department code is pushed as the next breadcrumb level before the next screen is
			// built.
			ContextService.AddLevelBreadCrumbs(dept);

			// A new question is built rather than passing Question itself, so clearing one branch
			// below leaves the shared question untouched.
			YesNoQuestion yesNoQuestion = new YesNoQuestion()
			{
				Id = Question.Id,
				Information = Question.Information,
				YesText = Question.YesText,
				NoText = Question.NoText
			};

			// The description is copied only when non-empty; otherwise the copy keeps its default
			// value.
			if (!String.IsNullOrEmpty(Question.Description))
			{
				yesNoQuestion.Description = Question.Description;
			}

			// Asks whether the department is in tension for the specialty chosen in the list.
			if (_deptTensionService.IsInTension((string)ContextService.Data, dept))
			{
				// In tension, only the yes branch is kept, so the next screen can only follow it.
				// ContextService.Data is cast to string above and must hold a string or null.
				yesNoQuestion.NextYesContent = Question.NextYesContent;
				yesNoQuestion.NextNoContent = null;
			}
			else
			{
				// Not in tension, only the no branch is kept.
				yesNoQuestion.NextNoContent = Question.NextNoContent;
				yesNoQuestion.NextYesContent = null;
			}

			Trace($" Title level (context) : {ContextService.GetLastItem()}");

			GoToNextScreen(yesNoQuestion);
		}
	}
}
