/*
 * Shows the maximum daily metformin dose as four collapsible sections, one per kidney filtration
 * (DFG) band, plus buttons to the two sibling metformin pages. Initialize wraps each fixed
 * Collapse model in an ItemCollapseViewModel and gathers them in Intentions, highest DFG first.
 * While the page is visible it listens to the shared ItemCollapseViewModel.OnItemChanged event.
 * Each event carries a collapse title, which is matched against Intentions so the collection can
 * report that item as changed and the view can redraw it. The page computes nothing from a DFG
 * value; the reader picks the band that fits the patient.
 */
namespace ZalbeVel.Core.ViewModels.CarouselMetformine
{
    using ZalbeVel.Core.Controls;
    using ZalbeVel.Core.Models.Entities;
    using ZalbeVel.Core.ViewModels.Items;
    using MvvmCross.Commands;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    class DoseMaxMetformineViewModel : PageViewModel
    {
        #region Properties

        public string Title { get => "La dose maximale journalière de metformine est fonction du Débit de Filtration Glomérulaire (DFG) du patient."; }
        public string FatTitle { get => "Quel est le DFG en ml/min de votre patient ?"; }
        public string TolMetButtonText { get => "Améliorer la tolérance et l'observance d'un traitement par metformine"; }
        public string StopMetButtonText { get => "Situations nécessitant d'arrêter la metformine"; }
        public int ButtonTextSize { get => 14; }

        /// <summary>
        /// This is the ordered list the view binds to, and it stays null until Initialize runs.
        /// </summary>
        private CustomObservableCollection<ItemCollapseViewModel> _intentions;
        public CustomObservableCollection<ItemCollapseViewModel> Intentions
        {
            get => _intentions;
            set
            {
                _intentions = value;
                this.RaisePropertyChanged(nameof(Intentions));
            }
        }

        private ItemCollapseViewModel _intentVMPlus60;
        /// <summary>
        /// Each band is also exposed on its own. These properties point to the same objects that
        /// Intentions holds, so a change made through one shows through the other.
        /// </summary>
        public ItemCollapseViewModel IntentVMPlus60
        {
            get => _intentVMPlus60;
            set
            {
                _intentVMPlus60 = value;
                this.RaisePropertyChanged(nameof(IntentVMPlus60));
            }
        }

        private ItemCollapseViewModel _intentVM45_59;
        public ItemCollapseViewModel IntentVM45_59
        {
            get => _intentVM45_59;
            set
            {
                _intentVM45_59 = value;
                this.RaisePropertyChanged(nameof(IntentVM45_59));
            }
        }


        private ItemCollapseViewModel _intentVM30_44;
        public ItemCollapseViewModel IntentVM30_44
        {
            get => _intentVM30_44;
            set
            {
                _intentVM30_44 = value;
                this.RaisePropertyChanged(nameof(IntentVM30_44));
            }
        }


        private ItemCollapseViewModel _intentVMMoins30;
        public ItemCollapseViewModel IntentVMMoins30
        {
            get => _intentVMMoins30;
            set
            {
                _intentVMMoins30 = value;
                this.RaisePropertyChanged(nameof(IntentVMMoins30));
            }
        }

        #endregion

        #region Models
        /// <summary>
        /// The band models are field initializers, so each page instance builds its own Collapse
        /// objects. Titles must stay distinct because ComputeChangedData finds items by title.
        /// Example: a patient at 50 ml/min falls in the 45–59 band, whose single item gives 2000 mg
        /// per day.
        /// </summary>
        private Collapse _intentPlus60 = new Collapse()
        {
            Title = "≥ 60 ml/min",
            Items = new List<ResultItem>()
            {
                new ResultItem()
                {
                    Title = "Dose journalière maximale de 3000 mg (exprimé en chlorhydrate de metformine)"
                }
            }
        };

        private Collapse _intent45_59 = new Collapse()
        {
            Title = "entre 45 et 59 ml/min",
            Items = new List<ResultItem>()
            {
                new ResultItem()
                {
                    Title = "Dose journalière maximale de 2000 mg (exprimé en chlorhydrate de metformine)"
                }
            }
        };

        private Collapse _intent30_44 = new Collapse()
        {
            Title = "entre 30 et 44 ml/min",
            Items = new List<ResultItem>()
            {
                new ResultItem()
                {
                    Title = "Dose journalière maximale de 1000 mg (exprimé en chlorhydrate de metformine)"
                }
            }
        };

        /// <summary>
        /// In the lowest band, the only item states a contraindication rather than a dose.
        /// </summary>
        private Collapse _intentMoins30 = new Collapse()
        {
            Title = "< 30 ml/min",
            Items = new List<ResultItem>()
            {
                new ResultItem()
                {
                    Title = "La metformine est contre-indiquée"
                }
            }
        };
        #endregion

        #region Navigation

        // Commande GoTo
        public ICommand GoTolMetPageCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    this.internalNavService.GoTolMetPage();
                }
                );
            }
        }

        public ICommand GoStopMetPageCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    this.internalNavService.GoStopMetPage();
                }
                );
            }
        }
        #endregion

        #region Methods
        public override async Task Initialize()
        {
            await base.Initialize();

            // Marks the Memo tab as active in the bottom menu, which also sets the other three
            // tabs inactive.
            menuNavBarViewModel.SelectMemo();
            TitrePage = "Prescription de metformine";

            IntentVMPlus60 = new ItemCollapseViewModel(_intentPlus60);
            IntentVM45_59 = new ItemCollapseViewModel(_intent45_59);
            IntentVM30_44 = new ItemCollapseViewModel(_intent30_44);
            IntentVMMoins30 = new ItemCollapseViewModel(_intentMoins30);

            // The order here is the display order, from ≥ 60 down to < 30 ml/min.
            Intentions = new CustomObservableCollection<ItemCollapseViewModel>
            {
                IntentVMPlus60,
                IntentVM45_59,
                IntentVM30_44,
                IntentVMMoins30
            };
        }

        // Attache l'event handler
        public override void ViewAppearing()
        {
            // The handler is subscribed to a static event only while the page is visible. This
            // keeps a hidden page from reacting and lets the handler be removed, so the event does
            // not keep holding this page.
            ItemCollapseViewModel.OnItemChanged += OnItemChanged;
            base.ViewAppearing();
        }

        // Detache l'event handler
        public override void ViewDisappearing()
        {
            ItemCollapseViewModel.OnItemChanged -= OnItemChanged;
            base.ViewDisappearing();
        }

        private void OnItemChanged(string obj)
        {
            ComputeChangedData(obj);
        }

        private void ComputeChangedData(string collapseTitle)
        {
            Trace("ComputeChangedData : begins");
            // SingleOrDefault returns null when the title belongs to no item in this list, such as
            // a collapse on another page, and throws if two items share the title. This relies on
            // Initialize having set Intentions before the event fires.
            var selectedIntention = Intentions.SingleOrDefault(c => c.CollapseTitle == collapseTitle);
            Intentions.ReportItemChange(selectedIntention);
            Trace("ComputeChangedData : ends");
        }
        #endregion
    }
}
