/*
 * Drives a tappable card that carries a label and a navigation payload. Margins and padding are
 * scaled by the device sizing ratio read once in the constructor, and StyleService renders the
 * text bold at size 16. On tap the card switches to the clicked colours and waits 50 ms so the
 * highlight can render. It then pushes the label as a breadcrumb and navigates to the payload's
 * screen, and restores the normal colours whether or not navigation threw.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using Xamarin.Forms;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Newtonsoft.Json;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemCardButtonViewModel : ItemViewModel
    {
        /// <summary>
        /// This stays 1 until the constructor reads the device ratio; e.g. a ratio of 1.5 gives
        /// margins of 18, 9, 18, 9 and padding of 22.5 on every side.
        /// </summary>
        double _sizingRatioToScale = 1;

        private object _item;
        public object Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                RaisePropertyChanged(() => Item);
            }
        }

        private FormattedString _text;
        public FormattedString Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                RaisePropertyChanged(() => Text);
            }
        }

        private Thickness _marginCard;
        public Thickness MarginCard
        {
            get
            {
                return _marginCard;
            }
            set
            {
                _marginCard = value;
                RaisePropertyChanged(() => MarginCard);
            }
        }

        private Thickness _paddingCard;
        public Thickness PaddingCard
        {
            get
            {
                return _paddingCard;
            }
            set
            {
                _paddingCard = value;
                RaisePropertyChanged(() => PaddingCard);
            }
        }

        private Color _backgroundColor;
        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
                RaisePropertyChanged(() => BackgroundColor);
            }
        }

        private Color _textColor;
        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                _textColor = value;
                RaisePropertyChanged(() => TextColor);
            }
        }

        String _label = "";
        public ItemCardButtonViewModel(object parameter, string label)
        {

            Item = parameter;
            _label = label;
            // This must come after _label is assigned, because it builds Text from the label.
            InitColorsNormal();
            Trace("Debug button name : " + _label);
            _sizingRatioToScale = deviceService.Sizing.GetSizingRatioToScale();
            MarginCard = new Thickness(_sizingRatioToScale * 12, _sizingRatioToScale * 6, _sizingRatioToScale * 12, _sizingRatioToScale * 6);
            PaddingCard = new Thickness(_sizingRatioToScale * 15, _sizingRatioToScale * 15, _sizingRatioToScale * 15, _sizingRatioToScale * 15);
        }

        public ICommand ButtonTapCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    Trace("On a cliqué sur " + Text?.ToString());

                    InitColorsClicked();
                    // The delay yields so the clicked colours are drawn before navigation starts.
                    await Task.Delay(50);
                    // Exceptions from the breadcrumb or from navigation are only traced, so the
                    // colour reset below still runs.
                    try
                    {
                        ContextService.AddLevelBreadCrumbs(_label);
                        GoToNextScreen(_item);
                    }
                    catch (Exception e)
                    {
                        Trace("Exception :" + e?.ToString());
                    }
                    InitColorsNormal();
                });
            }
        }

        /// <summary>
        /// This rebuilds Text as well as the colours; the normal and clicked states format the same
        /// label identically.
        /// </summary>
        public void InitColorsNormal()
        {
            BackgroundColor = Color.White;
            TextColor = Color.FromHex("#595959");
            Text = StyleService.FormatBold(_label, 16);
        }

        public void InitColorsClicked()
        {
            BackgroundColor = StyleService.MainColor;
            TextColor = Color.White;
            Text = StyleService.FormatBold(_label, 16);
        }
    }
}
