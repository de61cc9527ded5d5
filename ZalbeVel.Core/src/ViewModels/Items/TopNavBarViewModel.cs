/*
 * Holds the bindable state of a page's top bar: its title, colors, arrow and cross icons with
 * their visibility, and its layout sizes. The constructor fills in the layout defaults and icon
 * paths, and pages then change what they need; for example, the terms page hides the cross. The
 * back and home commands hand off to the navigation methods of the base item.
 */
namespace ZalbeVel.Core.ViewModels.Items
{
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using Xamarin.Forms;

    public class TopNavBarViewModel : ItemViewModel
    {
        private string _PageName;
        /// <summary>
        /// By default the page color is dark blue, and both the arrow and the cross are shown until
        /// a page turns them off.
        /// </summary>
        private Color _PageColor = Color.DarkBlue;
        private string _Icone;
        private string _FlecheIcone;
        private MvxViewModel _viewModelParent;
        private Color _BackgroundTopBar;
        private bool _isArrowVisible = true;
        private Thickness _marginStackArrow;
        private Thickness _paddingLabelInfo;
        private bool _isCrossVisible = true;
        private Thickness _marginStackCross;
        private int _heightTopBar;
        private int _heightImage;

        /// <summary>
        /// Setting it raises a change, so the bound cross appears or disappears at once;
        /// CGUViewModel sets it to false.
        /// </summary>
        public bool IsCrossVisible
        {
            get { return _isCrossVisible; }
            set
            {
                _isCrossVisible = value;
                RaisePropertyChanged(() => IsCrossVisible);
            }
        }

        public bool IsArrowVisible
        {
            get { return _isArrowVisible; }
            set
            {
                _isArrowVisible = value;
                RaisePropertyChanged(() => IsArrowVisible);
            }
        }

        public string PageName
        {
            get { return _PageName; }
            set
            {
                _PageName = value;
                RaisePropertyChanged(() => PageName);
            }
        }

        /// <summary>
        /// It has no initializer, so the background stays at default(Color) until a page sets it.
        /// </summary>
        public Color BackgroundTopBar
        {
            get { return _BackgroundTopBar; }
            set
            {
                _BackgroundTopBar = value;
                RaisePropertyChanged(() => BackgroundTopBar);
            }
        }

        public Thickness MarginStackArrow
        {
            get { return _marginStackArrow; }
            set
            {
                _marginStackArrow = value;
                RaisePropertyChanged(() => MarginStackArrow);
            }
        }

        public Thickness PaddingLabelInfo
        {
            get { return _paddingLabelInfo; }
            set
            {
                _paddingLabelInfo = value;
                RaisePropertyChanged(() => PaddingLabelInfo);
            }
        }

        public Thickness MarginStackCross
        {
            get { return _marginStackCross; }
            set
            {
                _marginStackCross = value;
                RaisePropertyChanged(() => MarginStackCross);
            }
        }

        public int HeightTopBar
        {
            get { return _heightTopBar; }
            set
            {
                _heightTopBar = value;
                RaisePropertyChanged(() => HeightTopBar);
            }
        }

        public int HeightImage
        {
            get { return _heightImage; }
            set
            {
                _heightImage = value;
                RaisePropertyChanged(() => HeightImage);
            }
        }

        public Color PageColor
        {
            get { return _PageColor; }
            set
            {
                _PageColor = value;
                RaisePropertyChanged(() => PageColor);
            }
        }

        public string Icone
        {
            get { return _Icone; }
            set
            {
                _Icone = value;
                RaisePropertyChanged(() => Icone);
            }
        }

        public string FlecheIcone
        {
            get { return _FlecheIcone; }
            set
            {
                _FlecheIcone = value;
                RaisePropertyChanged(() => FlecheIcone);
            }
        }

        /// <summary>
        /// A new command object is returned on each read, and it only forwards to GoPreviousPage.
        /// </summary>
        public MvxCommand GoBackCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    GoPreviousPage();
                });
            }
        }

        public MvxCommand GoHomePageCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("GoHomePageCommand called");
                    Trace("GoHomePage called");
                    GoHomePage();
                });
            }
        }

        /// <summary>
        /// Layout fields are set directly, without change notifications, while the icons go through
        /// their setters. Thickness order is left, top, right, bottom: the arrow sits 19 units from
        /// the left edge, the cross 19 from the right, and the label text starts 29 from the left,
        /// 10 units past the arrow's margin.
        /// </summary>
        public TopNavBarViewModel(MvxViewModel viewModelParent)
        {
            this._viewModelParent = viewModelParent;

            // The bar is 55 units high and its icons are 17, which leaves 38 units of height
            // around each icon.
            _heightTopBar = 55;
            _marginStackArrow = new Thickness(19, 0, 0, 0);
            _marginStackCross = new Thickness(0, 0, 19, 0);
            _heightImage = 17;
            _paddingLabelInfo = new Thickness(29, 0, 0, 0);

            Icone = "ZalbeVel.Core.Images.CrossWhite.png";
            FlecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
        }
    }
}
