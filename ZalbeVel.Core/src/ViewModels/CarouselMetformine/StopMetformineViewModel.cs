/*
 * Lists when metformin must be stopped, in two collapsible sections (temporary and permanent),
 * with buttons to the dose and tolerance pages. Initialize wraps the two fixed Collapse models and
 * puts them in Intentions. While the page is visible, changes raised through the shared
 * ItemCollapseViewModel.OnItemChanged event are matched by collapse title and reported on the
 * collection, so the view redraws that section.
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
    class StopMetformineViewModel : PageViewModel
    {
        #region Properties

        public string Title { get => "Pour éviter tout risque d'acidose lactique, certaines situations nécessitent un arrêt momentané ou définitif de la metformine"; }
        public string FatTitle { get => "Situations nécessitant d'arrêter la metformine"; }
        public string DoseMaxButtonText { get => "Dose journalière maximale de metformine"; }
        public string TolMetButtonText { get => "Améliorer la tolérance et l'observance d'un traitement par metformine"; }
        public int ButtonTextSize { get => 14; }


        /// <summary>
        /// Holds the two sections in display order, temporary first, and is null before Initialize.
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

        private ItemCollapseViewModel _intentVMStopMoment;
        public ItemCollapseViewModel IntentVMStopMoment
        {
            get => _intentVMStopMoment;
            set
            {
                _intentVMStopMoment = value;
                this.RaisePropertyChanged(nameof(IntentVMStopMoment));
            }
        }

        private ItemCollapseViewModel _intentVMStopDef;
        public ItemCollapseViewModel IntentVMStopDef
        {
            get => _intentVMStopDef;
            set
            {
                _intentVMStopDef = value;
                this.RaisePropertyChanged(nameof(IntentVMStopDef));
            }
        }

        #endregion

        #region Models

        /// <summary>
        /// Unlike the dose page, each section has one ResultItem whose text sits in
        /// ResultItemOptions rather than Title. The whole text is one string: each \r\n\n puts a
        /// blank line between bullets, and the ** pairs are Markdown-style bold markers.
        /// </summary>
        private Collapse _intentStopMoment = new Collapse()
        {
            Title = "Arrêt momentané",
            Items = new List<ResultItem>
            {
                new ResultItem()
                {
                    ResultItemOptions = new List<string>()
                    {
                        "- lors de l’**administration de produits de contraste iodé** (le jour même et dans les 48h suivant, réintroduction après contrôle de la fonction rénale)\r\n\n" +
                        "- lors d’un épisode de décompensation d’une insuffisance cardiaque\r\n\n" +
                        "- lors d'une intervention chirurgicale sous anesthésie générale, rachidienne ou péridurale\r\n\n" +
                        "- lors d'une affection aiguë susceptible d'entrainer une déshydratation"
                    }
                }
            }
        };

        /// <summary>
        /// Its first bullet restates the &lt; 30 ml/min band that the dose page shows as a
        /// contraindication. The two texts are separate strings, so changing one does not change
        /// the other.
        /// </summary>
        private Collapse _intentStopDef = new Collapse()
        {
            Title = "Arrêt définitif",
            Items = new List<ResultItem>
            {
                new ResultItem()
                {
                    ResultItemOptions = new List<string>
                    {
                        "- insuffisance rénale **sévère** (DFG<30ml/min),\r\n\n" +
                        "- insuffisance respiratoire **sévère**,\r\n\n" +
                        "- insuffisance hépatique **sévère**"
                    }
                }
            }
        };
        #endregion

        #region navigation

        // Constructeur
        public StopMetformineViewModel()
        {
        }

        // Commande GoTo

        public ICommand GoDoseMaxMetPageCommand
        {
            // Each read of the property returns a new command, so a binding that reads it again
            // gets a fresh instance.
            get
            {
                return new MvxCommand(() =>
                {
                    this.internalNavService.GoDoseMetMaxPage();
                }
                );
            }
        }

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
        #endregion

        #region Methods

        public override async Task Initialize()
        {
            await base.Initialize();

            // Selecting Memo also deactivates the Contacts, Cotation and Plus tabs.
            menuNavBarViewModel.SelectMemo();
            TitrePage = "Prescription de metformine";

            IntentVMStopMoment = new ItemCollapseViewModel(_intentStopMoment);
            IntentVMStopDef = new ItemCollapseViewModel(_intentStopDef);

            Intentions = new CustomObservableCollection<ItemCollapseViewModel>
            {
                IntentVMStopMoment,
                IntentVMStopDef,
            };
        }

        // Attache l'event handler
        public override void ViewAppearing()
        {
            // Static event: the handler is added only while the page is visible.
            ItemCollapseViewModel.OnItemChanged += OnItemChanged;
            base.ViewAppearing();
        }

        // Detache l'event handler
        public override void ViewDisappearing()
        {
            // This must mirror the subscription in ViewAppearing. Removing a handler that was
            // never added does nothing for a C# event.
            ItemCollapseViewModel.OnItemChanged -= OnItemChanged;
            base.ViewDisappearing();
        }

        private void OnItemChanged(string obj)
        {
            ComputeChangedData(obj);
        }

        private void ComputeChangedData(string collapseTitle)
        {
            // Returns null when no section has this title and throws if more than one does. The
            // two titles here differ, so at most one can match.
            var selectedIntention = Intentions.SingleOrDefault(c => c.CollapseTitle == collapseTitle);
            Intentions.ReportItemChange(selectedIntention);
        }

        #endregion
    }
}
