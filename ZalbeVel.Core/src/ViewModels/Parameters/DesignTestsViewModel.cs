/*
 * Drives a design test page whose margin colour toggles between blue and the app's background
 * colour, and which can navigate to the dynamic sandbox page. Initialize starts the margin blue,
 * so the first toggle switches it to StyleService.BackgroundColor.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Xamarin.Forms;
namespace ZalbeVel.Core.ViewModels.Parameters
{
    public class DesignTestsViewModel : PageViewModel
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

        public ICommand ChangeMarginColorCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Any colour other than blue, including the default value before Initialize,
                    // switches to blue.
                    if (MarginColor == Color.Blue)
                        MarginColor = StyleService.BackgroundColor;
                    else
                        MarginColor = Color.Blue;
                });
            }
        }

        public ICommand NavToDynamicCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    GoDesignDynamicSandBoxPage();
                });
            }
        }



        public async override Task Initialize()
        {
            await base.Initialize();
            MarginColor = Color.Blue;
        }
    }
}
