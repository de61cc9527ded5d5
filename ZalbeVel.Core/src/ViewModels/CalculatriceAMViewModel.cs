/*
 * A calculator form. Prepare takes a Result whose NextContent is a Calculator describing titles,
 * options, info and two count fields (FA and MT). Each edit of a count or of the chosen option
 * reruns Calculate, which decides CanCalculate. CalculateCommand sends the value in
 * ContextService.Data, the option and both counts to IAMService.CalculateObjectifs. It wraps
 * either the error content or a CalculOutput filled with the three items for that option and the
 * two results in a new Calculator, then navigates with a "CALCULER" breadcrumb.
 */
using System;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels
{
    internal class CalculatriceAMViewModel : PageViewModel
    {
        /// <summary>
        /// Set by Prepare, and null when the parameter is not a Result. Initialize and
        /// CalculateCommand both read it.
        /// </summary>
        private Calculator _calculator;
        /// <summary>
        /// Read from ContextService.Data in Initialize and passed unchanged to the service.
        /// </summary>
        private string _specialite;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public string OptnTitle
        {
            get => _optnTitle;
            set
            {
                _optnTitle = value;
                RaisePropertyChanged(nameof(OptnTitle));
            }
        }

        public Information Info
        {
            get => _info;
            set
            {
                _info = value;
                RaisePropertyChanged(nameof(Info));
            }
        }

        public List<string> OptnsList
        {
            get => _optnsList;
            set
            {
                _optnsList = value;
                RaisePropertyChanged(nameof(OptnsList));
            }
        }

        public string SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(nameof(SelectedItem));
                // Choosing an option rechecks whether the form is complete.
                Calculate();
            }
        }

        public string NbMTTitle
        {
            get => _nbMTTitle;
            set
            {
                _nbMTTitle = value;
                RaisePropertyChanged(nameof(NbMTTitle));
            }
        }

        public string NbMTValue
        {
            get => _nbMTValue;
            set
            {
                _nbMTValue = value;
                RaisePropertyChanged(nameof(NbMTValue));
                // Every keystroke in a count field rechecks the form.
                Calculate();
            }
        }

        public string NbFATitle
        {
            get => _nbFATitle;
            set
            {
                _nbFATitle = value;
                RaisePropertyChanged(nameof(NbFATitle));
            }
        }

        public string NbFAValue
        {
            get => _nbFAValue;
            set
            {
                _nbFAValue = value;
                RaisePropertyChanged(nameof(NbFAValue));
                Calculate();
            }
        }

        public string Asterix
        {
            get => _asterix;
            set
            {
                _asterix = value;
                RaisePropertyChanged(nameof(Asterix));
            }
        }

        public bool CanCalculate
        {
            get => _canCalculate;
            set
            {
                _canCalculate = value;
                RaisePropertyChanged(nameof(CanCalculate));
            }
        }

        private IAMService amService;
        /// <summary>
        /// The service comes from the IoC container rather than the constructor parameters.
        /// </summary>
        public CalculatriceAMViewModel()
        {
            amService = Mvx.IoCProvider.Resolve<IAMService>();
        }

        public ICommand InfoTapCommand => new MvxCommand(() =>
        {
            try
            {
                // Without information content the tap does nothing.
                if (Info != null)
                {
                    // The information page's back button removes a breadcrumb: add one for it.
                    ContextService.AddLevelBreadCrumbs("Complément d'information");
                    GoToNextScreen(Info);
                }
            }
            catch (System.Exception e)
            {
                Trace("Exception :" + e);
            }
        });

        public ICommand CalculateCommand => new MvxCommand(() =>
        {
            try
            {
                // A new Calculator wraps the result because the output screen's Prepare accepts
                // only a Calculator and reads its NextContent.
                var output = new Calculator();

                // The call fails only when both results equal this value; a single one equal to it
                // is shown as a number.
                double errorValue = 99999;
                // Convert.ToInt32 throws on non-numeric input, which Calculate keeps the button off
                // for; the catch below would log it, and no navigation occurs.
                var NbObPatient = amService.CalculateObjectifs(_specialite, SelectedItem, Convert.ToInt32(NbFAValue), Convert.ToInt32(NbMTValue));

                if (NbObPatient.Item1 == errorValue && NbObPatient.Item2 == errorValue)
                {
                    output.NextContent = _calculator.ErrorContent;
                }
                else
                {
                    // If the template is missing or not exactly a CalculOutput, output keeps a
                    // null NextContent and is still sent to the next screen.
                    if (_calculator.NextContent != null && _calculator.NextContent.GetType() == typeof(CalculOutput))
                    {
                        var calculOutput = (CalculOutput)_calculator.NextContent;
                        List<Tuple<string, string>> itemList;

                        // Items hold three groups of three: indices 0–2 for "Tiers temps", 3–5 for
                        // "Mi temps" and 6–8 for "Temps complet". The last option needs at least
                        // nine items. Any other option keeps the first three labels, each with the
                        // value "erreur".
                        switch (SelectedItem)
                        {
                            case "Tiers temps":
                                itemList = new List<Tuple<string, string>>
                            {
                                calculOutput.Items[0],
                                calculOutput.Items[1],
                                calculOutput.Items[2]
                            };
                                break;
                            case "Mi temps":
                                itemList = new List<Tuple<string, string>>
                            {
                                calculOutput.Items[3],
                                calculOutput.Items[4],
                                calculOutput.Items[5]
                            };
                                break;
                            case "Temps complet":
                                itemList = new List<Tuple<string, string>>
                                {
                                    calculOutput.Items[6],
                                    calculOutput.Items[7],
                                    calculOutput.Items[8]
                                };
                                break;
                            default:
                                itemList = new List<Tuple<string, string>>(){
                                new Tuple<string, string>(calculOutput.Items[0].Item1, "erreur"),
                                new Tuple<string, string>(calculOutput.Items[1].Item1, "erreur"),
                                new Tuple<string, string>(calculOutput.Items[2].Item1, "erreur") };
                                break;
                        }

                        // A new CalculOutput is built instead of editing the template, so
                        // _calculator stays unchanged for the next calculation. The chosen option
                        // becomes the title.
                        var calculation = new CalculOutput()
                        {
                            Title = this.SelectedItem,
                            Subtitle = calculOutput.Subtitle,
                            Items = itemList,
                            SideNote = calculOutput.SideNote,
                            ButtonText = calculOutput.ButtonText,
                            NextContent = calculOutput.NextContent
                        };

                        // Item1 of the result goes to the FA line and Item2 to the MT line. Each
                        // line is copied only when its heading is not null.
                        if (calculOutput.FAHeadingText != null)
                        {
                            calculation.FAHeadingText = calculOutput.FAHeadingText;
                            calculation.FAValue = NbObPatient.Item1;
                            calculation.FATrailingText = calculOutput.FATrailingText;
                        }

                        if (calculOutput.MTHeadingText != null)
                        {
                            calculation.MTHeadingText = calculOutput.MTHeadingText;
                            calculation.MTValue = NbObPatient.Item2;
                            calculation.MTTrailingText = calculOutput.MTTrailingText;
                        }

                        output.NextContent = calculation;
                    }
                }

                // The breadcrumb is added before navigating, so the next page's title includes it.
                ContextService.AddLevelBreadCrumbs("CALCULER");
                GoToNextScreen(output);
            }
            catch (System.Exception e)
            {
                Trace("Exception :" + e);
            }

        });

        private bool _canCalculate;
        private string _title;
        private string _optnTitle;
        private Information _info;
        private List<string> _optnsList;
        private string _selectedItem;
        private string _nbMTTitle;
        private string _nbMTValue;
        private string _nbFATitle;
        private string _nbFAValue;
        private string _asterix;

        /// <summary>
        /// Any parameter other than a Result leaves _calculator null.
        /// </summary>
        public override void Prepare(object parameter)
        {
            var result = parameter as Result;
            if (result != null)
            {
                _calculator = result.NextContent as Calculator;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            menuNavBarViewModel.SelectMemo();

            TitrePage = ContextService.GetPageTitle();

            Title = _calculator.Title;
            OptnTitle = _calculator.OptnTitle;
            Info = _calculator.Info;
            OptnsList = _calculator.OptnsList;
            NbMTTitle = _calculator.NbMTTitle;
            NbFATitle = _calculator.NbFATitle;
            Asterix = _calculator.Asterix;
            // A non-string Data throws on this cast, and Initialize fails.
            _specialite = (string)ContextService.Data;
            // The button starts disabled until Calculate finds both counts and an option.
            CanCalculate = false;
            // With no MT title, MT is set to "0", so only the FA count and an option are needed,
            // and 0 is passed to the service.
            if (string.IsNullOrEmpty(NbMTTitle))
            {
                NbMTValue = "0";
            }
        }

        /// <summary>
        /// Enables the calculation only when both counts read as whole numbers, as the calculation
        /// converts them, and an option is picked.
        /// </summary>
        private void Calculate()
        {
            // Example: FA "12", MT "0" and an option enable the button. FA "12.5", an empty field
            // or no option disables it.
            if (int.TryParse(NbFAValue, out _) && int.TryParse(NbMTValue, out _) && !string.IsNullOrEmpty(SelectedItem))
            {
                CanCalculate = true;
                return;
            }

            CanCalculate = false;
        }
    }
}
