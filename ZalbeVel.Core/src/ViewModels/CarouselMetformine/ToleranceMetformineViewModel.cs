/*
 * Builds a page of advice on metformine tolerance and observance, with two expandable sections and
 * two buttons that open related pages. The constructor builds the two Collapse models, whose text
 * marks emphasis with ** pairs. Initialize wraps each model in an ItemCollapseViewModel and places
 * both in Intentions, which the view binds to. While the view is visible, the page listens to the
 * static ItemCollapseViewModel.OnItemChanged event. For each notification it finds the matching
 * section by title and reports the change through the collection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Controls;
using MvvmCross.Commands;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.ViewModels.Items;
using System.Linq;

namespace ZalbeVel.Core.ViewModels.CarouselMetformine
{
	public class ToleranceMetformineViewModel : PageViewModel
	{
		public string PageTitle => "Conseils pour améliorer la tolérance et l'observance de la metformine";
		public string MaxMetButtonText => "Dose journalière maximale de metformine";
		public string StopMetButtonText => "Situations nécessitant d'arrêter la metformine";
		public int ButtonTextSize => 14;

		Collapse _tolerance;
		Collapse _observance;

		private CustomObservableCollection<ItemCollapseViewModel> _intentions;
		public CustomObservableCollection<ItemCollapseViewModel> Intentions
		{
			get => _intentions;
			set
			{
				_intentions = value;
				RaisePropertyChanged(() => Intentions);
			}
		}

		ItemCollapseViewModel _toleranceVM;
		public ItemCollapseViewModel ToleranceVM
		{
			get => _toleranceVM;
			set
			{
				_toleranceVM = value;
				RaisePropertyChanged(() => ToleranceVM);
			}
		}

		ItemCollapseViewModel _observanceVM;
		public ItemCollapseViewModel ObservanceVM
		{
			get => _observanceVM;
			set
			{
				_observanceVM = value;
				RaisePropertyChanged(() => ObservanceVM);
			}
		}

		public ICommand GoMaxMetPageCommand
		{
			get
			{
				// Each read of the property returns a new command instance around the navigation
				// call.
				return new MvxCommand(() =>
				{
					internalNavService.GoDoseMetMaxPage();
				});
			}
		}

		public ICommand GoStopMetPageCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					internalNavService.GoStopMetPage();
				});
			}
		}

		public ToleranceMetformineViewModel() : base()
		{
			_tolerance = new Collapse()
			{
				Title = "Améliorer la tolérance",
				Items = new List<ResultItem>() {
					new ResultItem()
					{
						ResultItemOptions = new List<string>() {
							"Pour **prévenir ou limiter les troubles digestifs :** " +
							"\n\n- prescrire la metformine **en  cours ou en fin de repas**," +
							"\n\n- **augmenter progressivement les doses** par palier d'une semaine ou 15 j" +
							" lors d’une initiation de traitement (augmentation en fonction de la tolérance "+
							"digestive, jusqu’à atteindre la dose cible)"
						}
					}
				}
			};

			_observance = new Collapse()
			{
				Title = "Améliorer l'observance",
				Items = new List<ResultItem>()
				{
					new ResultItem()
					{
						ResultItemOptions = new List<string>() {
							"**En définissant avec le patient en fonction de ses "+
							"préférences :** " +
							"\n\n- le nombre de prises par jour (2 ou 3),"+
							"\n\n- la répartition de la dose journalière sur chaque prise."+
							"\n\nPour les patients exprimant des problèmes de "+
							"déglutition, privilégier les formes sécables."
						}
					}
				}
			};
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			// Marks the memo entry as selected in the shared navigation bar and sets the inherited
			// page title.
			menuNavBarViewModel.SelectMemo();
			TitrePage = "Prescription de metformine";
			ToleranceVM = new ItemCollapseViewModel(_tolerance);
			ObservanceVM = new ItemCollapseViewModel(_observance);

			// Collection order sets display order, so tolerance is listed before observance.
			Intentions = new CustomObservableCollection<ItemCollapseViewModel>{
				ToleranceVM,
				ObservanceVM
			};
		}

		public override void ViewAppearing()
		{
			// The event is static, so the page subscribes only while visible; the matching removal
			// in ViewDisappearing stops the event from keeping a reference to a hidden page.
			ItemCollapseViewModel.OnItemChanged += OnItemChanged;

			base.ViewAppearing();
		}
		public override void ViewDisappearing()
		{
			ItemCollapseViewModel.OnItemChanged -= OnItemChanged;

			base.ViewDisappearing();
		}

		void ComputeChangedData(string collapseTitle)
		{
			// SingleOrDefault throws if two sections share a title and returns null if none
			// matches; the two titles here are distinct.
			var vmChanged = Intentions.SingleOrDefault(c => c.CollapseTitle == collapseTitle);
			
			Intentions.ReportItemChange(vmChanged);
		}

		void OnItemChanged(string obj)
		{
			ComputeChangedData(obj);
		}
	}
}
