/*
 * Drives a three-slide carousel about prescribing metformin, where each slide pairs an image with
 * a text and one shared button opens the detail page for the slide in view. The view keeps
 * PositionCarousel in step with the shown slide. The button command reads that position when it
 * runs and picks the matching navigation method. Initialize puts the carousel back on the first
 * slide.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.CarouselMetformine
{
	public class CarouselMetformineViewModel : PageViewModel
	{

		private int _positionCarousel;

		public string DoseJournaliereImage { get => "ZalbeVel.Core.Images.Metformine_dose_journaliere_max.png"; }
		public string ToleranceImage { get => "ZalbeVel.Core.Images.Metformine_prescription.png"; }
		public string ArretImage { get => "ZalbeVel.Core.Images.Metformine_arret.png"; }


		public int HeightImage { get => 300; }

		/// <summary>
		/// The setter raises the change by the literal name "PositionCarousel", which must match
		/// the property name for bindings to refresh.
		/// </summary>
		public int PositionCarousel
		{
			get { return _positionCarousel; }
			set
			{
				this._positionCarousel = value;
				RaisePropertyChanged("PositionCarousel");
			}
		}

		public string TextDose { get => "En pratique la dose journalière maximale de metformine est adaptée à la fonction rénale du patient"; }
		public string TextMesure { get => "Certaines mesures permettent d'améliorer sa tolérance digestive et de favoriser l'observance de ce traitement"; }
		public string TextSituations { get => "Les situations nécessitant d'arrêter la metformine sont peu fréquentes"; }


		/// <summary>
		/// A new command is built on each read. Positions 0, 1 and 2 open the dose, tolerance and
		/// stop pages, and any other value does nothing.
		/// </summary>
		public ICommand ButtonCarouselCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					switch (PositionCarousel)
					{
						case 0:
							GoToDoseJournalierePage();
							break;
						case 1:
							GoToTolerancePage();
							break;
						case 2:
							GoToStopPage();
							break;
					}
				}
				);
			}
		}

		public void GoToDoseJournalierePage()
		{
			Trace("GoToDoseJournaliereCommand called");
			Trace("GoToDoseJournalierePage called");
			Console.WriteLine("GoToDoseJournalierePage called");
			this.internalNavService.GoDoseMetMaxPage();
		}

		public void GoToTolerancePage()
		{
			Trace("GoToToleranceCommand called");
			Trace("GoToTolerancePage called");
			Console.WriteLine("GoToTolerancePage called");
			this.internalNavService.GoTolMetPage();
		}

		public void GoToStopPage()
		{
			Trace("GoToSituationsArretCommand called");
			Trace("GoToSituationsPage called");
			Console.WriteLine("GoToSituationsPage called");
			this.internalNavService.GoStopMetPage();
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			TitrePage = "Prescription de metformine";
			PositionCarousel = 0;
			HeightButton = 60;
		}
	}
}
