/*
 * Estimates weight loss as a percentage of the usual weight from two user-typed values.
 * CheckWeightCommand runs as the inputs change and enables or dims the start button according to
 * simple text checks. CalculateCommand parses both texts and asks CalculateLossPercentage for a
 * rounded, non-negative percentage, which also turns the result red from 5 upward. Initialize sets
 * the title, the layout values and a disabled start button, so nothing can be calculated before
 * both fields pass the checks.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels
{
    public class WeightEstimationViewModel : PageViewModel
    {
        /// <summary>
        /// Characters that disable the start button when they appear anywhere in either weight,
        /// which rejects signs and arithmetic operators typed into the fields.
        /// </summary>
        private static readonly char[] Punctuation = "-+*/".ToCharArray();

        private Thickness _paddingResultText;
        public Thickness PaddingResultText { get { return _paddingResultText; } set { _paddingResultText = value; RaisePropertyChanged("PaddingResultText"); } }

        private Thickness _marginButtonView;
        public Thickness MarginButtonView { get { return _marginButtonView; } set { _marginButtonView = value; RaisePropertyChanged("MarginButtonView"); } }

        private string _currentWeight;
        /// <summary>
        /// Assigning an equal string returns early, so bindings are notified only on a real change;
        /// UsualWeight below works the same way.
        /// </summary>
        public string CurrentWeight { get { return _currentWeight; } set { if (string.Equals(_currentWeight, value)) { return; } _currentWeight = value; RaisePropertyChanged("CurrentWeight"); } }

        private string _usualWeight;
        public string UsualWeight { get { return _usualWeight; } set { if (string.Equals(_usualWeight, value)) { return; } _usualWeight = value; RaisePropertyChanged("UsualWeight"); } }

        private int _resultTextSize;
        public int ResultTextSize { get { return _resultTextSize; } set { _resultTextSize = value; RaisePropertyChanged("ResultTextSize"); } }

        private string _resultText;
        public string ResultText { get { return _resultText; } set { _resultText = value; RaisePropertyChanged("ResultText"); } }

        private Color _resultTextColor;
        public Color ResultTextColor { get { return _resultTextColor; } set { _resultTextColor = value; RaisePropertyChanged("ResultTextColor"); } }

        private bool _isStartEnabled;
        public bool IsStartEnabled { get { return _isStartEnabled; } set { _isStartEnabled = value; RaisePropertyChanged("IsStartEnabled"); } }

        private double _startOpacity;
        public double StartOpacity { get { return _startOpacity; } set { _startOpacity = value; RaisePropertyChanged("StartOpacity"); } }

        public ICommand CalculateCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    try
                    {
                        // The point and the comma both read as the decimal separator, whatever the
                        // device locale, so "72.5" and "72,5" are the same weight; a parse failure
                        // lands in the catch, which clears the previous result.
                        decimal currentWeight = Convert.ToDecimal(CurrentWeight.Replace(',', '.'), CultureInfo.InvariantCulture);
                        decimal usualWeight = Convert.ToDecimal(UsualWeight.Replace(',', '.'), CultureInfo.InvariantCulture);
                        // The percentage is formatted with the current culture and any comma
                        // turned back into a point, so 2.9 shows as "2.9" on a French device too.
                        ResultText = CalculateLossPercentage(usualWeight, currentWeight).ToString().Replace(',', '.');
                    }
                    catch (Exception)
                    {
                        ResultText = null;
                    }
                });
            }
        }

        public ICommand CheckWeightCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (string.IsNullOrEmpty(CurrentWeight) || string.IsNullOrEmpty(UsualWeight) ||
                        ContainsPunctuation(CurrentWeight) || ContainsPunctuation(UsualWeight) ||
                        UsualWeight.Equals(".") || CurrentWeight.Equals(".") ||
                        UsualWeight.Equals(",") || CurrentWeight.Equals(",") ||
                        UsualWeight.Equals("0") || CurrentWeight.Equals("0"))
                    {
                        DisableStart();
                    }
                    else
                    {
                        EnableStart();
                    }

                    Trace("current : " + CurrentWeight + " - usual : " + UsualWeight);
                });
            }
        }

        static bool ContainsPunctuation(string text)
        {
            return text.IndexOfAny(Punctuation) >= 0;
        }

        private decimal CalculateLossPercentage(decimal usualWeight, decimal currentWeight)
        {
            // The colour is reset first so a previous red result does not stay red after a smaller
            // loss.
            ResultTextColor = StyleService.TextColor;
            decimal result = 0;
            decimal differenceWeight = usualWeight - currentWeight;
            if(usualWeight != 0)
            {
               // Loss is (usual - current) * 100 / usual, rounded to one decimal with decimal
               // Math.Round's default midpoint-to-even rule. For example, usual 70 and current 68
               // give 200/70 ≈ 2.857, shown as 2.9.
               result = Math.Round((((differenceWeight) * 100) / (usualWeight)), 1);
            }
            // A weight gain gives a negative value, which is clamped to 0; for example, usual 80
            // and current 84 give -5, shown as 0.
            if (result < 0)
            {
                result = 0;
            }
            else if(result >= 5)
            {
                // From exactly 5 upward the result is shown red; for example, usual 80 and current
                // 76 give 400/80 = 5.
                ResultTextColor = Color.FromRgb(220, 0, 0);
            }
            return result;
        }

        private void EnableStart()
        {
            IsStartEnabled = true;
            StartOpacity = 1;
        }

        private void DisableStart()
        {
            IsStartEnabled = false;
            // Disabled state pairs IsStartEnabled false with 0.19 opacity; EnableStart restores
            // full opacity.
            StartOpacity = 0.19;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            TitrePage = "Estimation de la perte de poids";
            TopNavBarViewModel.IsCrossVisible = false;
            ResultTextColor = StyleService.TextColor;
            PaddingResultText = new Thickness(20, 20, 20, 0);
            MarginButtonView = new Thickness(25, 30, 25, 25);
            ResultTextSize = 48;
            // Starts disabled because both weight fields are still empty until CheckWeightCommand
            // enables the button.
            DisableStart();
        }
    }
}
