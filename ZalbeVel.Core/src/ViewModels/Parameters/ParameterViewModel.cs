/*
 * Builds the Plus settings menu as a fixed list of labelled rows and routes a tapped row by its
 * exact label text. Initialize selects the Plus tab, titles the page, hides both nav bar buttons
 * and fills the list; DataListSize follows the row count. Each recognised label sends a statistic
 * and then does one of four things: it navigates to a page, opens the survey web form, shares a
 * download text through the system share sheet, or opens the carousel marked as opened from the
 * menu. Unknown labels do nothing.
 */
using System.Collections.Generic;
using MvvmCross.Commands;
using System.Windows.Input;
using Xamarin.Essentials;
using System.Threading.Tasks;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using ZalbeVel.Core.ViewModels.Items;
using ZalbeVel.Core.Services;
using Newtonsoft.Json;

namespace ZalbeVel.Core.ViewModels.Parameters
{
    public class ParameterViewModel : PageListViewModel
    {
        // This url link allows the redirection on the store page immediately 
        const string ANDROIDSTORELINK = "https://play.google.com/store/apps/details?id=<ANDROID_APP_ID>&hl=fr";
        const string iOSSTORELINK = "https://apps.apple.com/fr/app/<IOS_APP_ID>";

        const string SHAREAPPTEXT = "Veuillez trouver le lien pour télécharger l'application seldeza Mémo : \n Android : https://play.google.com/store/apps/details?id=<ANDROID_APP_ID>&hl=fr \n iOS : https://apps.apple.com/fr/app/<IOS_APP_ID>";
        /// <summary>
        /// This flag is set only when the user guide is opened from this menu and is passed to the
        /// carousel navigation; once set, it stays true for this instance.
        /// </summary>
        private bool _openedFromMenu;

        private const string URL_ZALBEVEL_SURVEY = "https://docs.google.com/forms/d/e/<SURVEY_FORM_ID>/viewform?usp=sf_link";

     
        private List<ItemLabelImageCellViewModel> _data;
        public List<ItemLabelImageCellViewModel> Data
        {
            get { return _data; }
            set
            {
                _data = value;
                RaisePropertyChanged(() => Data);
            }
        }


        /// <summary>
        /// Initialize sets this to 203, and no other code in this class changes it.
        /// </summary>
        int _spacing;
        public int Spacing
        {
            get { return _spacing; }
            set
            {
                _spacing = value;
                RaisePropertyChanged(() => Spacing);
            }
        }


        int _itemHeight;
        public int ItemHeight
        {
            get { return _itemHeight; }
            set
            {
                _itemHeight = value;
                RaisePropertyChanged(() => ItemHeight);
            }
        }

        public ParameterViewModel() : base()
        {

        }

        public ICommand OpenParameterCommand
        {
            get
            {
                // The row view model arrives as the command parameter. The switch matches
                // CellLabel against the same literals that Initialize adds, so renaming a row
                // means changing both places.
                return new MvxCommand<ItemLabelImageCellViewModel>(async (parameter) => {
                    Trace("Opening " + parameter.CellLabel);
                    switch (parameter.CellLabel)
                    {
                        case "Changer mon numéro de département":
                            SendStat("Menu plus - Ouverture d'une catégorie (code postal)");
                            GoChangePostalCodePage();
                            Trace("GoChangePostalCodePageCommand called");
                            break;

                        case "Donner mon avis":
                            SendStat("Menu plus - Ouverture d'une catégorie (enquête)");   
                            Trace("GoToEnqueteCommand called");
                            // Awaited, so the trace below runs only after the link call completes.
                            await OpenWebLinkAsync(URL_ZALBEVEL_SURVEY);
                            Trace("OpenWebLink called");

                            break;

                        case "Partager l'application":
                            SendStat("Partage de l'application");
                            await ShareText(SHAREAPPTEXT);
                            break;

                        case "Accéder au mode d'emploi":
                            SendStat("Menu plus - Ouverture d'une catégorie (carrousel)");
                            _openedFromMenu = true;
                            GoToCarouselPageAsync(_openedFromMenu);
                            Trace("GoToCarouselPageAsync called");
                            break;

                        case "Lire les CGU":
                            SendStat("Menu plus - Ouverture d'une catégorie (CGU)");
                            GoCGUPage();
                            Trace("GoCGUPage called");
                            break;

                        case "À propos":
                            SendStat("Menu plus - Ouverture d'une catégorie (À propos)");
                            GoToAboutPage();
                            Trace("GoCGUPage called");
                            break;

                        case "Tests de design":
                            SendStat("Menu plus - Ouverture d'une catégorie (tests de design)");
                            GoDesignTestPage();
                            Trace("GoDesignTestPage called");
                            break;

                        default:
                            break;
                    }
                });
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            menuNavBarViewModel.SelectPlus();
            TitrePage = "Plus : Mes paramètres";
            Spacing = 203;       
            TopNavBarViewModel.IsArrowVisible = false;
            TopNavBarViewModel.IsCrossVisible = false;

            Data = new List<ItemLabelImageCellViewModel>();

            // Rows are added in display order, and their labels must match the switch cases in
            // OpenParameterCommand.
            Data.Add(new ItemLabelImageCellViewModel("Changer mon numéro de département"));
            Data.Add(new ItemLabelImageCellViewModel("Donner mon avis"));
            Data.Add(new ItemLabelImageCellViewModel("Partager l'application"));
            Data.Add(new ItemLabelImageCellViewModel("Accéder au mode d'emploi"));
            Data.Add(new ItemLabelImageCellViewModel("Lire les CGU"));
            Data.Add(new ItemLabelImageCellViewModel("À propos"));
            Data.Add(new ItemLabelImageCellViewModel("Tests de design"));

            // The count has a floor of 1, so an empty list still counts as one row; with the seven
            // rows above it is 7.
            DataListSize = (Data is null || Data.Count <= 0) ? 1 : Data.Count;
        }

        /// <summary>
        /// Opens the platform share sheet with a fixed title; the await finishes once the share
        /// request returns.
        /// </summary>
        public async Task ShareText(string text)
        {
            await Share.RequestAsync(new ShareTextRequest
            {
                Text = text,
                Title = "seldezaMémo"
            });
        }
    }
}
