/*
 * View model for the settings screen, where the user picks a list entry built from the stored
 * contacts and must turn on the terms switch before validating. Initialize fills the title, the
 * description, the button colours, the list and a three-span terms text. SelectedItem drives
 * DeptSelected, and DeptSelected and SwitchOK both re-raise ActiveButtonVM, so the button's state
 * follows both inputs. ValidateCommand saves the chosen zip code and the acceptance through the
 * data service, then goes to the home page. GoToCGUCommand opens the terms page.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Template;
using MvvmCross;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Settings
{
	public class SettingsViewModel : PageViewModel
	{
		private IDataService _dataService;

		private CPAMcode _selectedItem;
		/// <summary>
		/// Setting a value also sets DeptSelected to whether the value is non-null, which re-raises
		/// ActiveButtonVM.
		/// </summary>
		public CPAMcode SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				SetProperty(ref _selectedItem, value);
				DeptSelected = value != null;
			}
		}

		private string _TitreCodePostal;
		public string TitreCodePostal
		{
			get { return _TitreCodePostal; }
			set
			{
				_TitreCodePostal = value;
				RaisePropertyChanged(() => TitreCodePostal);
			}
		}

		private string _Description;
		public string Description
		{
			get { return _Description; }
			set
			{
				_Description = value;
				RaisePropertyChanged(() => Description);
			}
		}

		private FormattedString _CGUtext;
		public FormattedString CGUtext
		{
			get { return _CGUtext; }
			set
			{
				_CGUtext = value;
				RaisePropertyChanged(() => CGUtext);
			}
		}

		private string _NumDepartement;
		public string NumDepartement
		{
			get { return _NumDepartement; }
			set
			{
				_NumDepartement = value;
				RaisePropertyChanged(() => NumDepartement);
			}
		}

		private string _Organisme;
		public string Organisme
		{
			get { return _Organisme; }
			set
			{
				_Organisme = value;
				RaisePropertyChanged(() => Organisme);
			}
		}

		private ObservableCollection<CPAMcode> _items;
		public ObservableCollection<CPAMcode> Items
		{
			get { return _items; }
			set
			{
				SetProperty(ref _items, value);
			}
		}

		private ObservableCollection<string> _organismes;
		public ObservableCollection<string> Organismes
		{
			get { return _organismes; }
			set
			{
				SetProperty(ref _organismes, value);
			}
		}
		private ObservableCollection<string> _Departements;
		public ObservableCollection<string> Departements
		{
			get { return _Departements; }
			set
			{
				SetProperty(ref _Departements, value);
			}
		}

		/// <summary>
		/// True only when the switch is on and an item is chosen. It has no backing field, so
		/// SwitchOK and DeptSelected both raise its change notification when they change.
		/// </summary>
		public bool ActiveButtonVM
		{ get { return SwitchOK && DeptSelected; } }

		private bool _SwitchOK;
		public bool SwitchOK
		{
			get { return _SwitchOK; }
			set
			{
				_SwitchOK = value;
				RaisePropertyChanged(() => SwitchOK);
				// ActiveButtonVM is derived from this value, so without this notification the
				// button would keep a stale enabled state.
				RaisePropertyChanged(() => ActiveButtonVM);
			}
		}

		private bool _DeptSelected;
		public bool DeptSelected
		{
			get { return _DeptSelected; }
			set
			{
				_DeptSelected = value;
				RaisePropertyChanged(() => DeptSelected);
				RaisePropertyChanged(() => ActiveButtonVM);
			}
		}

		private bool _UnderListVisible;
		public bool UnderListVisible
		{
			get { return _UnderListVisible; }
			set
			{
				_UnderListVisible = value;
				RaisePropertyChanged(() => UnderListVisible);
			}
		}

		private Color _BtnColor;
		public Color BtnColor
		{
			get { return _BtnColor; }
			set
			{
				_BtnColor = value;
				RaisePropertyChanged(() => BtnColor);
			}
		}

		private Color _BtnTextColor;
		public Color BtnTextColor
		{
			get { return _BtnTextColor; }
			set
			{
				_BtnTextColor = value;
				RaisePropertyChanged(() => BtnTextColor);
			}
		}
		private Command<string> _cellSelectedCommand;
		public Command<string> CellSelectedCommand
		{
			get
			{
				// Built once on first access and cached afterwards; it only traces the current
				// selection.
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
				// A new command object is created on each read of this property.
				return new MvxCommand(() =>
				{
					Trace($"selected item not null {SelectedItem?.ToString()} and CGU accepted = {SwitchOK.ToString()}");

					// A call without a selection or without acceptance saves nothing and stays on
					// the page.
					if (SelectedItem == null || !SwitchOK)
						return;

					// Past the guard SwitchOK is true, so CguAccepted is always 1. Only the chosen
					// entry's zip code is stored, not its department or organism.
					SettingsEntity settings = new SettingsEntity()
					{
						CodePostal = SelectedItem.CodePostal,
						CguAccepted = SwitchOK ? 1 : 0
					};
					_dataService.UpdateSetting(settings);

					GoHomePage();
				});
			}
		}

		public ICommand GoToCGUCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					Trace($"GoToCGUCommand called");
					Trace($"GoCGUPage called");
					GoCGUPage();
				});
			}
		}

		public SettingsViewModel()
		{
			// Resolved from the MvvmCross container at construction, so IDataService must be
			// registered before this view model is created.
			_dataService = Mvx.IoCProvider.Resolve<IDataService>();
			Trace($"Constructeur settingsviewmodel");
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			TitreCodePostal = "Seldeza Mémo";
			Description = "Sélectionnez le département de votre lieu d'exercice. La page des contacts sera alors enrichie d'informations locales.";

			BtnColor = Color.FromHex("#43689F");
			BtnTextColor = Color.FromHex("#FFFFFF");

			UnderListVisible = true;

			// One entry per distinct organism, zip code and department triple among the stored
			// contacts.
			Items = TemplateValidateDeptViewModel.GetAllOrganism(_dataService);

			// The sentence is split into three spans so the middle phrase gets its own colour; all
			// three use the small named label size.
			FormattedString cgutext = new FormattedString();

			cgutext.Spans.Add(
				new Span
				{
					Text = "Afin d'accéder à l'application, vous devez accepter ",
					ForegroundColor = Color.FromHex("#696969"),
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
				});

			cgutext.Spans.Add(
				new Span
				{
					Text = "les CGU et les mentions légales",
					ForegroundColor = Color.FromHex("#44679F"),
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
				});

			cgutext.Spans.Add(
				new Span
				{
					Text = " en cochant cette case.",
					ForegroundColor = Color.FromHex("#696969"),
					FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
				});

			CGUtext = cgutext;
		}

		public override void ViewAppearing()
		{
			// When neither condition holds, both are set to false again, which raises their
			// notifications and that of ActiveButtonVM; otherwise the current state is kept.
			if (!SwitchOK && !DeptSelected)
			{
				SwitchOK = false;
				DeptSelected = false;
			}
		}
	}
}
