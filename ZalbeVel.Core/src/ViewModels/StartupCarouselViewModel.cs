/*
 * Runs the introductory carousel. MvvmCross calls Prepare with a bool before Initialize, and that
 * flag picks the label of the final button: "J'ai compris" when true, "Démarrer" when false.
 * Initialize then builds seven cards, of which the last shows that label, and selects the first
 * card. Whenever DataPosition changes, DataPositionChanged copies the shown card into DataSelected
 * and its label and color into DataBoutonText and TypeTextColor. PassCommand ends the carousel:
 * for "Démarrer" it sends a stat telling whether the last card was reached and opens settings;
 * otherwise it goes back.
 */
using ZalbeVel.Core.Models;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross.Commands;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System;
using Xamarin.Forms;
using MvvmCross;

namespace ZalbeVel.Core.ViewModels
{
    /// <summary>
    /// Internal, so only code in this assembly can reference it.
    /// </summary>
    internal class StartupCarouselViewModel : PageViewModel
    {
        //Variable
        private System.Collections.ObjectModel.ObservableCollection<CarouselItemViewModel> _carouselData;
        /// <summary>
        /// Card currently shown; within this class it is set only by DataPositionChanged.
        /// </summary>
        private CarouselItemViewModel _dataSelected;
        /// <summary>
        /// Holds "Démarrer" until Prepare runs. PassCommand compares against this exact text, so
        /// any other value, including "J'ai compris", takes the go-back branch.
        /// </summary>
        private string _dataTextParameter = "Démarrer";
        /// <summary>
        /// Index into CarouselData; 0 by default, which selects the first card.
        /// </summary>
        private int _dataPosition;
        private string _dataBoutonText = "";
        private Color _typeTextColor = Color.FromHex("#696969");
        /// <summary>
        /// Top margin for the carousel, recomputed on each ViewAppearing.
        /// </summary>
        private Thickness _carouselPosition;

        //Properties
        public string DataTextParameter
        {
            get { return _dataTextParameter; }
            set
            {
                _dataTextParameter = value;
                RaisePropertyChanged(() => DataTextParameter);

            }
        }

        /// <summary>
        /// Replaced once per Initialize; the number of cards it holds sets the last index that
        /// PassCommand tests against.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CarouselItemViewModel> CarouselData
        {
            get { return _carouselData; }
            set
            {
                _carouselData = value;
                RaisePropertyChanged(() => CarouselData);
            }
        }

        public CarouselItemViewModel DataSelected
        {
            get { return _dataSelected; }
            set
            {
                _dataSelected = value;
                RaisePropertyChanged(() => DataSelected);
            }
        }

        /// <summary>
        /// Text of the carousel button, copied from the selected card's TypeText.
        /// </summary>
        public string DataBoutonText
        {
            get { return _dataBoutonText; }
            set
            {
                _dataBoutonText = value;
                RaisePropertyChanged(() => DataBoutonText);
            }
        }

        /// <summary>
        /// Valid only from 0 to CarouselData.Count - 1, and only after Initialize has built
        /// CarouselData; ElementAt throws for an index outside that range and for a null
        /// collection.
        /// </summary>
        public int DataPosition
        {
            get => _dataPosition;
            set
            {
                _dataPosition = value;
                RaisePropertyChanged(() => DataPosition);
                DataPositionChanged();
            }
        }

        /// <summary>
        /// Color of the button text, copied from the selected card.
        /// </summary>
        public Color TypeTextColor
        {
            get { return _typeTextColor; }
            set
            {
                _typeTextColor = value;
                RaisePropertyChanged(() => TypeTextColor);
            }

        }

        public Thickness CarouselPosition
        {
            get { return _carouselPosition; }
            set
            {
                _carouselPosition = value;
                RaisePropertyChanged(() => CarouselPosition);
            }

        }

        /// <summary>
        /// Each read of this getter builds a new command object.
        /// </summary>
        public ICommand PassCommand
        {
            get
            {
                return new MvxCommand(() =>
                {

                    if (DataTextParameter == "Démarrer")
                    {
                        // With seven cards the last index is 6. Leaving from position 3 sends the
                        // stat for skipping the carousel; leaving from 6 sends the one for viewing
                        // all of it.
                        if (DataPosition < CarouselData.Count - 1)
                        {
                            SendStat("Non-visualisation du carrousel d'introduction");
                        }
                        else
                        {
                            SendStat("Visualisation du carrousel d'introduction");
                        }
                        // The navigation service is resolved from the IoC container when the
                        // command runs, rather than taken from the inherited field.
                        Mvx.IoCProvider.Resolve<INavigationService>().GoSettingsPage();
                    }
                    else
                    {
                        // A replay from the Plus menu goes back to the Plus page that opened it.
                        Mvx.IoCProvider.Resolve<INavigationService>().GoPreviousPage();
                    }
                });
            }
        }

        /// <summary>
        /// The unboxing cast needs a boxed bool: a null parameter throws NullReferenceException,
        /// and any other type throws InvalidCastException.
        /// </summary>
        public override void Prepare(object parameter)
        {
            if ((bool)parameter)
            {
                this.DataTextParameter = "J'ai compris";
            }
            else
            {
                this.DataTextParameter = "Démarrer";
            }

        }

        //Method
        public async override Task Initialize()
        {
            // Everything below depends on Prepare having already set DataTextParameter, because
            // the last card copies it into TypeText and derives its color from it. The cards are
            // added in display order to a fresh ObservableCollection; the first six show "Passer",
            // and the sixth has no SecondSection. Cards that leave TypeTextColor unset keep
            // whatever default CarouselItemViewModel gives. With either value Prepare sets, the
            // last card's condition holds, so it takes the first of its two colors. The closing
            // DataPositionChanged call is needed because DataPosition was never assigned, so its
            // setter has not yet selected the first card.
            await base.Initialize();

            // Créate a list of carousel item with DataCarouselModel
            CarouselData = new System.Collections.ObjectModel.ObservableCollection<CarouselItemViewModel>();


            //first card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "ZalbeVel.Core.Images.AmpouleTexteHome.png",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "Consultez vos mémos en un clic, \r\noù que vous soyez et à tout moment." },
                PageIndicator = "Indicator1.png",
                TypeText = "Passer",
            });

            //second card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "" },
                PageIndicator = "Indicator2.png",
                TypeText = "Passer",
                FirstSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_AM.png",
                    Data = new DataSectionCarousel { Title = "Assistants Médicaux", Text = "Simulez à titre indicatif votre éligibilité au financement d'un assistant médical et estimez l'aide financière à laquelle vous avez droit" }
                },
                SecondSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_Lombalgie.png",
                    Data = new DataSectionCarousel { Title = "Lombalgie commune", Text = "Accédez à une aide au diagnostic et à la prise\r\nen charge de la lombalgie commune\r\nselon les recommandations de la HAS" }
                }
            });

            //third card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "" },
                PageIndicator = "Indicator3.png",
                TypeText = "Passer",
                FirstSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_AT.png",
                    Data = new DataSectionCarousel { Title = "Arrêt de travail", Text = "Accédez à tous les référentiels de durées\r\nd’arrêt de travail préconisées par la HAS" }
                },
                SecondSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.TransportAccueil.png",
                    Data = new DataSectionCarousel { Title = "Transport", Text = "Accédez aux recommandations\r\nde l’Assurance Maladie sur les modes\r\nde transport à prescrire à votre patient" }
                }
            });

            //fourth card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "" },
                PageIndicator = "Indicator4.png",
                TypeText = "Passer",
                FirstSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_LPP.png",
                    Data = new DataSectionCarousel { Title = "Dispositifs médicaux", Text = "Accédez à une aide à la prescription\r\ndes dispositifs médicaux suivants :\r\nsièges coquilles, fauteuils roulants, lits\r\nmédicaux, coussins de positionnement\r\net Freestyle Libre ®" }
                },
                SecondSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_CNO.png",
                    Data = new DataSectionCarousel { Title = "Compléments Nutritionnels Oraux", Text = "Accédez à une aide pour le dépistage\r\nd’une dénutrition chez la personne âgée et\r\nà la prescription des CNO selon les\r\nrecommandations de la HAS" }
                }
            });

            //fifth card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "" },
                PageIndicator = "Indicator5.png",
                TypeText = "Passer",
                FirstSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_IM.png",
                    Data = new DataSectionCarousel { Title = "Imagerie", Text = "Consultez les conditions de\r\nremboursement des radiographies\r\ncrâne, massif facial, thorax et abdomen\r\nainsi que les recommandations pour la\r\nprescription d’IRM des membres inférieurs" }
                },
                SecondSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_Antibiotherapie.png",
                    Data = new DataSectionCarousel { Title = "Médicaments", Text = "Accédez à une aide à la prescription :\r\n• de metformine\r\n• d’antibiotiques pour le traitement des \r\ninfections respiratoires hautes" }
                }
            });

            //sixth card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "" },
                PageIndicator = "Indicator6.png",
                TypeText = "Passer",
                FirstSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.Home_Parcours.png",
                    Data = new DataSectionCarousel { Title = "Parcours de soins",
                        Text = "Consultez les référentiels de\r\nparcours de soins pour\r\nle syndrome du canal carpien,\r\nles nodules thyroïdiens sans hyperthyroïdie\r\net la lithiase biliaire" }
                }
            });

            //last card
            CarouselData.Add(new CarouselItemViewModel
            {
                TitleImage = "",
                Logo = "",
                Data = new DataCarousel { Title = "", Text = "" },
                PageIndicator = "Indicator7.png",
                TypeText = DataTextParameter,
                TypeTextColor = (DataTextParameter == "Démarrer" || DataTextParameter == "J'ai compris") ? Color.FromHex("#44679f") : Color.FromHex("#696969"),
                FirstSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.CotationAccueil.png", Data = new DataSectionCarousel { Title = "Aide à la cotation", Text = "En tant que médecin généraliste secteur 1,\r\nobtenez la cotation de vos actes,\r\nprenant en compte les nouveautés\r\nde la Convention Médicale" }
                },
                SecondSection = new CarouselSectionItemViewModel
                {
                    Logo = "ZalbeVel.Core.Images.ContactsAccueil.png",
                    Data = new DataSectionCarousel { Title = "Vos contacts", Text = "Contactez les interlocuteurs privilégiés\r\nde l’Assurance Maladie" }
                }
            });

            //for the initial position
            DataPositionChanged();

        }

        /// <summary>
        /// Top padding is 30, dropped to 0 on iOS when the width from deviceService.Sizing is under
        /// 568 and the height under 666. For example, width 320 and height 568 on iOS give 0, while
        /// any size on another platform keeps 30.
        /// </summary>
        public override void ViewAppearing()
        {
            var _deviceHeightSize = deviceService.Sizing.Height;
            var _deviceWidthSize = deviceService.Sizing.Width;
            var _topPadding = 30;
            if (Device.RuntimePlatform == Device.iOS && _deviceWidthSize < 568 && _deviceHeightSize < 666)
            {
                _topPadding = 0;
            }
            CarouselPosition = new Thickness(0, _topPadding, 0, 0);
        }

        /// <summary>
        /// Reads the card at DataPosition and copies its TypeText and TypeTextColor into the bound
        /// properties, so the button label follows the carousel: "Passer" on cards 0 to 5 and the
        /// Prepare label on card 6.
        /// </summary>
        private void DataPositionChanged()
        {
            DataSelected = CarouselData.ElementAt(DataPosition);

            //update the bouton text
            DataBoutonText = DataSelected.TypeText;

            //update colo
            TypeTextColor = DataSelected.TypeTextColor;
        }
    }
}
