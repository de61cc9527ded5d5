/*
 * Drives a sandbox page for adaptive sizing: it holds a label size and a spacing value and keeps a
 * caption string in step with each. Setting either number raises its notification and then
 * rebuilds its caption, so bindings see the number first and the text right after. Initialize sets
 * the size to 16 and the spacing to 10, which builds both captions from their constant prefixes.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Xamarin.Forms;
namespace ZalbeVel.Core.ViewModels.Parameters
{
    public class DynamicSandBoxViewModel : PageViewModel
    {
        private Color _marginColor;
        public Color MarginColor
        {
            get
            {
                return _marginColor;
            }

            set
            {
                _marginColor = value;
                RaisePropertyChanged("MarginColor");
            }
        }

        private const string adaptiveTxtBase = "Label en taille ";
        private const string adaptiveSpaceBase = "Spacing : ";
        private int _adaptiveSizeSize;

        public int AdaptiveSizeSize
        {
            get
            {
                return _adaptiveSizeSize;
            }

            set
            {
                _adaptiveSizeSize = value;
                RaisePropertyChanged("AdaptiveSizeSize");
                // The caption is rebuilt after the field is stored, so it reads the new value.
                updateSizeTxt();
            }
        }

        private string _adaptiveSizeTxt;
        public string AdaptiveSizeTxt
        {
            get
            {
                return _adaptiveSizeTxt;
            }

            set
            {
                _adaptiveSizeTxt = value;
                RaisePropertyChanged("AdaptiveSizeTxt");
            }
        }

        private int _dynamicSpacing;
        public int DynamicSpacing
        {
            get
            {
                return _dynamicSpacing;
            }

            set
            {
                _dynamicSpacing = value;
                RaisePropertyChanged("DynamicSpacing");
                updateSspacingTxt();
            }
        }

        private string _adaptiveSpacingTxt;
        public string AdaptiveSpacingTxt
        {
            get
            {
                return _adaptiveSpacingTxt;
            }

            set
            {
                _adaptiveSpacingTxt = value;
                RaisePropertyChanged("AdaptiveSpacingTxt");
            }
        }



        public ICommand ChangeMarginColorCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // This is the same toggle as on the design test page, but Initialize here
                    // never sets MarginColor, so it starts at the default value and the first tap
                    // turns it blue.
                    MarginColor = MarginColor == Color.Blue ? StyleService.BackgroundColor : Color.Blue;
                });
            }
        }



        public async override Task Initialize()
        {
            await base.Initialize();

            AdaptiveSizeSize = 16;
            DynamicSpacing = 10;
        }

        private void updateSizeTxt()
        {
            // Interpolation adds a space after the prefix, which already ends in one, so size 16
            // gives "Label en taille  16" with two spaces.
            AdaptiveSizeTxt = $"{adaptiveTxtBase} {AdaptiveSizeSize}";
        }

        private void updateSspacingTxt()
        {
            AdaptiveSpacingTxt = $"{adaptiveSpaceBase} {DynamicSpacing}";
        }

    }
}
