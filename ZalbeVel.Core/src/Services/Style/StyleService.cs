/*
 * Holds the app's shared visual settings: sizes, margins, colours and embedded image paths that
 * views bind to or read. The constructor resolves the device service once and uses its sizing
 * ratios to scale paddings and font sizes to the screen. SetLightTheme and SetDarkTheme swap the
 * theme-dependent colours and icon paths and raise PropertyChanged for each one. InitHomeTheme and
 * InitThemeFromString then pick a per-section main colour, status bar colour and list options.
 * Every write to StatusBarColor raises MainColorHandler, so listeners can recolour the status bar.
 * The section methods read the dark flag set by the theme methods, so a theme should be applied
 * before a section is chosen.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MvvmCross;
using Xamarin.Forms;

namespace ZalbeVel.Core.Services.Style
{
    /// <summary>
    /// One instance carries all style state, so each change of theme or section overwrites the
    /// values every reader sees. Values a section method does not set stay as the previously chosen
    /// section left them.
    /// </summary>
    public class StyleService : BaseService, IStyleService, INotifyPropertyChanged
    {
        #region const

        /// <summary>
        /// Holds the light or dark ambulance path chosen by SetLightTheme or SetDarkTheme. It is
        /// null until one of them has run, so GetIcon("IconeAmbulance") returns null before that.
        /// </summary>
        private string AmbulanceIcon;
        private const string AmbulanceIconLight = "ZalbeVel.Core.Images.Transport_ambulance.png";
        private const string AmbulanceIconDark = "ZalbeVel.Core.Images.Transport_ambulance_dark.png";

        private string VSLIcon;
        private const string VSLIconLight = "ZalbeVel.Core.Images.Transport_taxi.png";
        private const string VSLIconDark = "ZalbeVel.Core.Images.Transport_taxi_dark.png";

        private string PersonalCarIcon;
        private const string PersonalCarIconLight = "ZalbeVel.Core.Images.Transport_transp_personnel.png";
        private const string PersonalCarIconDark = "ZalbeVel.Core.Images.Transport_transp_personnel_dark.png";

        private string DoubleIcon;
        private const string DoubleIconLight = "ZalbeVel.Core.Images.Transport_double.png";
        private const string DoubleIconDark = "ZalbeVel.Core.Images.Transport_double_dark.png";

        /// <summary>
        /// Set by the theme methods to the light or dark illustration and returned by
        /// GetIcon("HomeIllu"). It is null until a theme has been applied.
        /// </summary>
        private string HOME_ILLU;
        private const string HOME_ILLU_LIGHT = "ZalbeVel.Core.Images.homeIllu.png";
        private const string HOME_ILLU_DARK = "ZalbeVel.Core.Images.homeIlluDark.png";

        /// <summary>
        /// These paths are the same in both themes and GetIcon returns them unchanged.
        /// </summary>
        private const string CraneIcon = "ZalbeVel.Core.Images.Radio_crane.png";
        private const string massifFacialIcon = "ZalbeVel.Core.Images.Radio_massif_facial.png";
        private const string thoraxIcon = "ZalbeVel.Core.Images.Radio_thorax.png";
        private const string abdomenIcon = "ZalbeVel.Core.Images.Radio_abdomen.png";
        private const string imagePatientSoulage = "ZalbeVel.Core.Images.scc_patient_soulage.png";
        private const string InfoIconBlue = "ZalbeVel.Core.Images.InformationBlue.png";
        private const string IconGreenCheck = "ZalbeVel.Core.Images.icone-check.png";
        /// <summary>
        /// Copied into the public RightGreyArrow in the constructor. No theme method replaces it.
        /// </summary>
        private const string RightGreyArrowIcon = "ZalbeVel.Core.Images.ArrowGrey_right.png";

        #endregion


        /// <summary>
        /// Resolved once in the constructor. Its Sizing member supplies the ratios used by
        /// ThicknessConvert and FontSizeConvert.
        /// </summary>
        private IDeviceService _deviceService;
        /// <summary>
        /// Starts false and changes only through SetDarkTheme and SetLightTheme. InitHomeTheme and
        /// InitThemeFromString read it to choose the status bar and optional text colours.
        /// </summary>
        private bool _isDarkTheme;

        /// <summary>
        /// Gets or sets the height button.
        /// </summary>
        /// <value>The height button.</value>
        public int HeightButton { get; set; }

        /// <summary>
        /// Gets or sets the height button Check Validate.
        /// </summary>
        /// <value>The height button.</value>
        public int HeightButtonCheckValidate { get; set; }

        /// <summary>
        /// Gets or sets the size of the big title.
        /// </summary>
        /// <value>The size of the big title.</value>
        public double BigTitleSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the title.
        /// </summary>
        /// <value>The size of the title.</value>
        public double TitleSize { get; set; }

        /// <summary>
        /// Gets or sets the size of the text.
        /// </summary>
        /// <value>The size of the text.</value>
        public double TextSize { get; set; }


        /// <summary>
        /// Gets or sets the size of the small.
        /// </summary>
        /// <value>The size of the small.</value>
        public double SmallSize { get; set; }

        /// <summary>
        /// Gets or sets the height of the yes no button.
        /// </summary>
        /// <value>The height of the yes no button.</value>
        public int YesNoButtonHeight { get; set; }

        /// <summary>
        /// Gets or sets the width of the yes no button.
        /// </summary>
        /// <value>The width of the yes no button.</value>
        public int YesNoButtonWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the yes no switch button.
        /// </summary>
        /// <value>The height of the yes no switch button.</value>
        public int YesNoSwitchButtonHeight { get; set; }

        /// <summary>
        /// Gets or sets the margin label.
        /// </summary>
        /// <value>The margin label.</value>
        public Thickness MarginLabel { get; set; }

        /// <summary>
        /// Gets or sets the margin bottom button.
        /// </summary>
        /// <value>The margin bottom button.</value>
        public Thickness MarginBottomButton { get; set; }

        /// <summary>
        /// Gets or sets the yes no question view cell margin.
        /// </summary>
        /// <value>The yes no question view cell margin.</value>
        public Thickness YesNoQuestionViewCellMargin { get; set; }

        /// <summary>
        /// Gets or sets the Ruler padding
        /// </summary>
        /// <value>The Ruler Padding</value>
        public Thickness RulerPadding { get; set; }

        /// <summary>
        /// Gets or sets the Slider padding
        /// </summary>
        /// <value>The UISlider Padding</value>
        public Thickness SliderPadding { get; set; }

        /// <summary>
        /// Gets or sets the Status bar light status
        /// </summary>
        /// <value> Light status bar True or false</value>
        public bool LightStatusBar { get; set; }

        /// <summary>
        /// Gets or sets the main color of the application
        /// </summary>
        /// <value> The color</value>
        public Color MainColor { get; set; }

        /// <summary>
        /// Backing field, so the setter can raise MainColorHandler on every assignment.
        /// </summary>
        private Color _statusBarColor;

        /// <summary>
        /// Gets or sets the status bar color
        /// </summary>
        /// <value> The color</value>
        public Color StatusBarColor
        {
            get => _statusBarColor;
            set
            {
                // The field is written before the event is raised, so handlers that read
                // StatusBarColor already see the new value.
                _statusBarColor = value;
                // Raises the event on every assignment, even when the colour is unchanged. Each
                // section method and InitHomeTheme therefore notify listeners at least once.
                OnColorChanged(_statusBarColor);
            }
        }


        /// <summary>
        /// Raised only from OnColorChanged, so it carries the status bar colour and not MainColor.
        /// Assigning MainColor raises nothing.
        /// </summary>
        public event EventHandler MainColorHandler;

        /// <summary>
        /// On the color changed.
        /// </summary>
        /// <param name="color">Color.</param>
        protected virtual void OnColorChanged(Color color)
        {
            // The handler receives the colour wrapped in a ColorArg under MyColor, so subscribers
            // cast the EventArgs to ColorArg to read it.
            ColorArg c = new ColorArg {MyColor = color};
            MainColorHandler?.Invoke(this, c);
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextMediumColor { get; set; }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color OptionalTextColor { get; set; }

        /// <summary>
        /// Color for the Background
        /// </summary>
        /// <value>The color for the Background.</value>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Light and dark pairs are not read directly by views. SetLightTheme and SetDarkTheme copy
        /// them into the public BackgroundColor.
        /// </summary>
        private Color BackgroundColorLight = Color.FromHex("#F8F8F8");
        private Color BackgroundColorDark = Color.FromHex("#0E0E0E");

        /// <summary>
        /// Color for the Backgroundf color of text blocks (dark theme mostly)
        /// </summary>
        /// <value>The color for the Background.</value>
        public Color TextBlockBackGroundColor { get; set; }

        /// <summary>
        /// Only the dark variant is stored here. In the light theme SetLightTheme uses Color.White
        /// for text blocks, items and the bottom bar.
        /// </summary>
        private Color TextBlockBackGroundColorDark = Color.FromHex("#212121");

        /// <summary>
        /// Color for the background of the grid items from FAQ, Help page,...
        /// </summary>
        /// <value>The color for the Background.</value>
        public Color ItemBackgroundColor { get; set; }

        private Color ItemBackgroundColorDark = Color.FromHex("#313131");
        /// <summary>
        /// Copied into TextColor and TextMediumColor by SetLightTheme. In the dark theme both
        /// become white instead.
        /// </summary>
        private Color TextColorLight = Color.FromHex("#4A4A4A");
        private Color TextMediumColorLight = Color.FromHex("#696969");

        /// <summary>
        /// Gets or sets the background color of the bottom bar.
        /// </summary>
        /// <value>The background color of the bottom bar.</value>
        public Color BotBarBackgroundColor { get; set; }

        private Color BotBarBackgroundColorDark = Color.FromHex("#0E0E0E");
        /// <summary>
        /// Light value of DarkGreyColor. SetDarkTheme sets DarkGreyColor to Color.Transparent
        /// instead.
        /// </summary>
        private Color DarkGreyColorLight = Color.FromHex("#D8D8D8");

        /// <summary>
        /// Gets or sets the color of the dark grey.
        /// </summary>
        /// <value>The color of the dark grey.</value>
        public Color DarkGreyColor { get; set; }

        #region Bottom Bar Styles

        /// <summary>
        /// Gets or sets the color of the active button in the bot bar.
        /// </summary>
        /// <value>The color of the active button.</value>
        public Color Btn_Active_Color { get; set; }

        /// <summary>
        /// The icon for the current active button in the bot bar for memo page 
        /// </summary>
        private const string BTN_MEMO_ACTIVE_LIGHT = "ZalbeVel.Core.Images.memo_active.png";

        /// <summary>
        /// Dark counterparts of the active bottom-bar icons, applied by SetDarkTheme. The inactive
        /// icons use one path in both themes.
        /// </summary>
        private const string BTN_MEMO_ACTIVE_DARK = "ZalbeVel.Core.Images.memo_active_dark.png";

        /// <summary>
        /// The icon for the current active button in the bot bar for cotation page 
        /// </summary>
        private const string BTN_COTATION_ACTIVE_LIGHT = "ZalbeVel.Core.Images.cotation_active.png";

        private const string BTN_COTATION_ACTIVE_DARK = "ZalbeVel.Core.Images.cotation_active_dark.png";

        /// <summary>
        /// The icon for the current active button in the bot bar for contacts page 
        /// </summary>
        private const string BTN_CONTACTS_ACTIVE_LIGHT = "ZalbeVel.Core.Images.contacts_active.png";

        private const string BTN_CONTACTS_ACTIVE_DARK = "ZalbeVel.Core.Images.contacts_active_dark.png";

        /// <summary>
        /// The icon for the current active button in the bot bar for + Page
        /// </summary>
        private const string BTN_PLUS_ACTIVE_LIGHT = "ZalbeVel.Core.Images.plus_active.png";

        private const string BTN_PLUS_ACTIVE_DARK = "ZalbeVel.Core.Images.plus_active_dark.png";


        /// <summary>
        /// Gets or sets the icon for the current active button in the bot bar for memo page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Memo_Active { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current active button in the bot bar for cotaiton page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Cotation_Active { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current active button in the bot bar for contacts page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Contacts_Active { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current active button in the bot bar for plus page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Plus_Active { get; set; }

        /// <summary>
        /// Static readonly because Color is a struct and cannot be const. RGB 68, 103, 159 equals
        /// hex #44679f, the MainColor of InitToolsTheme.
        /// </summary>
        private static readonly Color BTN_ACTIVE_COLOR_LIGHT = Color.FromRgb(68, 103, 159);

        /// <summary>
        /// Gets or sets the color of the inactive buttons in the bot bar.
        /// </summary>
        /// <value>The color of the inactive buttons.</value>
        public Color Btn_Inactive_Color { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current inactive button in the bot bar for memo page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Memo_Inactive { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current inactive button in the bot bar for cotaiton page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Cotation_Inactive { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current inactive button in the bot bar for contacts page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Contacts_Inactive { get; set; }

        /// <summary>
        /// Gets or sets the icon for the current inactive button in the bot bar for plus page 
        /// </summary>
        /// <value>The icon path.</value>
        public string Btn_Plus_Inactive { get; set; }

        /// <summary>
        /// Gets or sets the white cross icon
        /// </summary>
        /// <value>The icon path.</value>
        public string Icone { get; set; }

        /// <summary>
        /// Gets or sets the white arrow icon
        /// </summary>
        /// <value>The icon path.</value>
        public string FlecheIcone { get; set; }

        /// <summary>
        /// Gets or sets the icon for the info icon in the header
        /// </summary>
        /// <value>The icon path.</value>
        public string InformationIcone { get; set; }

        /// <summary>
        /// Gets or sets the icon for list item arrow
        /// </summary>
        /// <value>The icon path.</value>
        public string RightGreyArrow { get; set; }


        #endregion

        /// <summary>
        /// Has Search Bar or not
        /// </summary>
        /// <value>Bool</value>
        public bool HasSearchBar { get; set; }

        /// <summary>
        /// Does the item in list have an arrow
        /// </summary>
        /// <value>Bool</value>
        public bool ListItemHasArrow { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ZalbeVel.Core.Services.Style.StyleService"/> class.
        /// </summary>
        public StyleService()
        {
            // Resolved from the MvvmCross container before any sizing work, because
            // ThicknessConvert and FontSizeConvert below read its Sizing.
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
            // Goes through the setter so HeightButton starts at 30. InitMedicamentsTheme later
            // raises it to 40 and no other section resets it.
            setHeightButton(30);
            HeightButtonCheckValidate = 60;
            setMarginLabel(new Thickness(25, 20, 25, 20));
            YesNoQuestionViewCellMargin = new Thickness(20, 10, 20, 2);

            // Only RulerPadding differs between platforms; SliderPadding is identical in both
            // branches. For example, with a ratio of 1.2 the iOS ruler padding becomes (28.8, 0,
            // 15.6, 0), and on other platforms it becomes (30, 0, 22.8, 0).
            if (Device.RuntimePlatform == Device.iOS)
            {
                SliderPadding = ThicknessConvert(_deviceService.Sizing.GetSizingRatioToScale(), new Thickness(15, 0, 15, 0));
                RulerPadding = ThicknessConvert(_deviceService.Sizing.GetSizingRatioToScale(), new Thickness(24, 0, 13, 0));
            }
            else
            {
                SliderPadding = ThicknessConvert(_deviceService.Sizing.GetSizingRatioToScale(), new Thickness(15, 0, 15, 0));
                RulerPadding = ThicknessConvert(_deviceService.Sizing.GetSizingRatioToScale(), new Thickness(25, 0, 19, 0));
            }

            // Each font size is multiplied by the linear ratio, unlike paddings, which use the
            // sizing ratio. With a ratio of 1.1, BigTitleSize is 22 × 1.1 = 24.2 and SmallSize is
            // 14 × 1.1 = 15.4.
            BigTitleSize = FontSizeConvert(22);
            TitleSize = FontSizeConvert(18);
            TextSize = FontSizeConvert(16);
            SmallSize = FontSizeConvert(14);

            YesNoButtonHeight = 70;
            YesNoButtonWidth = 160;
            YesNoSwitchButtonHeight = 50;
            Icone = "ZalbeVel.Core.Images.CrossWhite.png";
            FlecheIcone = "ZalbeVel.Core.Images.ArrowWhite.png";
            RightGreyArrow = RightGreyArrowIcon;

            // Inactive bottom-bar colour and icons are set only here, so they are the same in both
            // themes.
            Btn_Inactive_Color = Color.FromHex("#696969");
            Btn_Memo_Inactive = "ZalbeVel.Core.Images.memo_inactive.png";
            Btn_Cotation_Inactive = "ZalbeVel.Core.Images.cotation_inactive.png";
            Btn_Contacts_Inactive = "ZalbeVel.Core.Images.contacts_inactive.png";
            Btn_Plus_Inactive = "ZalbeVel.Core.Images.plus_inactive.png";

            // Leaves the tools section as the starting colour scheme, which raises
            // MainColorHandler once during construction. Theme colours such as BackgroundColor and
            // TextColor stay at their default values until SetLightTheme or SetDarkTheme runs.
            InitToolsTheme();
        }

        public int getHeightButton()
        {
            return HeightButton;
        }

        public Thickness getMarginLabel()
        {
            return MarginLabel;
        }

        public bool GetHasSearchBar()
        {
            return HasSearchBar;
        }
        /// <summary>
        /// Inits the home theme.
        /// </summary>
        public void InitHomeTheme()
        {
            // Reads BackgroundColor, so SetDarkTheme must run first for the dark status bar to
            // match the dark background. LightStatusBar tells the platform which status bar
            // content style to use.
            if (_isDarkTheme)
            {
                StatusBarColor = BackgroundColor;
                LightStatusBar = false;
            }
            else
            {
                StatusBarColor = BackgroundColorLight;
                LightStatusBar = true;
            }


            // Unlike InitThemeFromString, this does not update OptionalTextColor, so that colour
            // keeps whatever value the previous section gave it.
            MainColor = Color.FromHex("#E3E3E3");
            MarginBottomButton = new Thickness(20, 0, 20, 25);
        }

        /// <summary>
        /// Inits the theme from string.
        /// </summary>
        /// <param name="caseName">Case name.</param>
        public void InitThemeFromString(string caseName)
        {
            // Matching is done on the lower-cased name, so "AT" and "at" both select the AT theme.
            // A null caseName throws NullReferenceException. An unmatched name changes no section
            // value but still runs the OptionalTextColor step below.
            switch (caseName.ToLower())
            {
                case "at":
                    InitATTheme();
                    break;
                case "transport":
                    InitTransportsTheme();
                    break;
                case "lpp":
                    InitLPPTheme();
                    break;
                // The accented label matches because ToLower lowers the accented capital too, so
                // "Médicaments" selects this case.
                case "médicaments":
                    InitMedicamentsTheme();
                    break;
                case "im":
                    InitIMTheme();
                    break;
                case "cno":
                    InitCNOTheme();
                    break;
                // Cotation, plus and contacts all share the tools colour scheme.
                case "cotation":
                    InitToolsTheme();
                    break;
                case "plus":
                    InitToolsTheme();
                    break;
                case "contacts":
                    InitToolsTheme();
                    break;
                case "assistants":
                    InitAssistantsTheme();
                    break;
                case "lombalgie":
                    InitLombalgieTheme();
                    break;
                case "parcours":
                    InitParcoursTheme();
                    break;
            }

            // Runs after the section method so that in the light theme OptionalTextColor follows
            // the new MainColor. In the dark theme it keeps the white set by SetDarkTheme.
            if (!_isDarkTheme)
            {
                OptionalTextColor = MainColor;
            }
        }


        public void setHeightButton(int height)
        {
            HeightButton = height;
        }

        public void setMarginLabel(Thickness margin)
        {
            MarginLabel = margin;
        }

        /// <summary>
        /// Formats the bold.
        /// </summary>
        /// <returns>The bold.</returns>
        /// <param name="str">String.</param>
        /// <param name="size">Size.</param>
        public FormattedString FormatBold(string str, int size = 16)
        {
            // Splits on the "**" marker without removing empty entries, so piece parity gives the
            // bold state. For example, "a **b** c" gives ["a ", "b", " c"], so only "b" is bold.
            // "**x**" gives ["", "x", ""], which adds two empty plain spans. An unclosed marker,
            // as in "a **b", makes everything after it bold.
            if (str != null && str.Contains("**"))
            {
                FormattedString formattedString = new FormattedString();

                string[] tabOfString = str.Split(new[] {"**"}, StringSplitOptions.None);

                for (int i = 0; i < tabOfString.Length; i++)
                {
                    // Even indexes lie outside markers and odd indexes lie between a pair. The
                    // size is applied as given and is not scaled by FontSizeConvert.
                    if (i % 2 == 0)
                    {
                        formattedString.Spans.Add(new Span {Text = tabOfString[i], FontSize = size});
                    }
                    else
                    {
                        formattedString.Spans.Add(new Span
                        {
                            Text = tabOfString[i],
                            FontAttributes = FontAttributes.Bold,
                            FontSize = size
                        });
                    }
                }

                return formattedString;
            }

            // Strings without a marker, and null, are returned through Xamarin.Forms' implicit
            // string-to-FormattedString conversion, and no size is applied.
            return str;
        }

        public string GetIcon(string iconName)
        {
            // A null name returns null without tracing. Only an unknown non-null name is traced.
            if (iconName != null)
            {
                // Matching is exact and case-sensitive. The ambulance, personal car, VSL, double
                // and home illustration entries return the path chosen by the current theme. All
                // other entries return fixed paths.
                switch (iconName)
                {
                    case "IconeAmbulance":
                        return AmbulanceIcon;
                    case "IconeTransportPerso":
                        return PersonalCarIcon;
                    case "IconeTaxiVSL":
                        return VSLIcon;
                    case "IconeDouble":
                        return DoubleIcon;
                    case "IconeThorax":
                        return thoraxIcon;
                    case "IconeCrane":
                        return CraneIcon;
                    case "IconeMassifFacial":
                        return massifFacialIcon;
                    case "IconeAbdomen":
                        return abdomenIcon;
                    case "IconeInfoBlue":
                        return InfoIconBlue;
                    case "IconGreenCheck":
                        return IconGreenCheck;
                    case "ImagePatientSoulage":
                        return imagePatientSoulage;
                    case "HomeIllu":
                        return HOME_ILLU;
                }

                // Trace is inherited from BaseService. Callers must handle the null path returned
                // next.
                Trace("StyleService : Icon name not found, returning null path");
                return null;
            }

            return null;
        }


        /// <summary>
        /// Every section method sets MainColor and StatusBarColor to the same value, so each call
        /// raises MainColorHandler. Each also fixes the list arrow and search bar flags the section
        /// views read.
        /// </summary>
        private void InitATTheme()
        {
            MainColor = Color.FromHex("#26A785");
            StatusBarColor = Color.FromHex("#26A785");
            ListItemHasArrow = false;
            HasSearchBar = true;
            InformationIcone = "ZalbeVel.Core.Images.InformationGreen.png";
        }

        private void InitTransportsTheme()
        {
            MainColor = Color.FromHex("#9B6AD3");
            StatusBarColor = Color.FromHex("#9B6AD3");
            ListItemHasArrow = true;
            HasSearchBar = false;
            InformationIcone = "ZalbeVel.Core.Images.InformationPurple.png";
        }

        private void InitLPPTheme()
        {
            MainColor = Color.FromHex("#E48222");
            StatusBarColor = Color.FromHex("#E48222");
            ListItemHasArrow = true;
            HasSearchBar = false;
            InformationIcone = "ZalbeVel.Core.Images.InformationOrange.png";
        }

        /// <summary>
        /// This section does not set InformationIcone, so the previous section's info icon stays.
        /// Its HeightButton of 40 also persists after leaving the section.
        /// </summary>
        private void InitMedicamentsTheme()
        {
            MainColor = Color.FromHex("#C63148");
            StatusBarColor = Color.FromHex("#C63148");
            ListItemHasArrow = true;
            HasSearchBar = false;
            HeightButton = 40;
        }

        private void InitIMTheme()
        {
            MainColor = Color.FromHex("#0097B8");
            StatusBarColor = Color.FromHex("#0097B8");
            ListItemHasArrow = true;
            HasSearchBar = false;
            InformationIcone = "ZalbeVel.Core.Images.InformationTurquoise.png";
        }

        /// <summary>
        /// Like the medicaments section, this leaves InformationIcone as the previous section set
        /// it.
        /// </summary>
        private void InitCNOTheme()
        {
            MainColor = Color.FromHex("#2576CD");
            StatusBarColor = Color.FromHex("#2576CD");
            ListItemHasArrow = true;
            HasSearchBar = false;
        }

        private void InitAssistantsTheme()
        {
            MainColor = Color.FromHex("#930557");
            StatusBarColor = Color.FromHex("#930557");
            ListItemHasArrow = false;
            HasSearchBar = true;
            InformationIcone = "ZalbeVel.Core.Images.InformationAM.png";
        }

        private void InitLombalgieTheme()
        {
            MainColor = Color.FromHex("#DDB50F");
            StatusBarColor = Color.FromHex("#DDB50F");
            ListItemHasArrow = true;
            HasSearchBar = false;
            InformationIcone = "ZalbeVel.Core.Images.InformationJaune.png";
        }

        private void InitParcoursTheme()
        {
            MainColor = Color.FromHex("#484F9F");
            StatusBarColor = Color.FromHex("#484F9F");
            ListItemHasArrow = true;
            HasSearchBar = false;
            InformationIcone = "ZalbeVel.Core.Images.InformationViolet.png";
        }

        /// <summary>
        /// Also called by the constructor, so these are the starting values. It reuses the blue
        /// info icon constant that GetIcon returns for "IconeInfoBlue".
        /// </summary>
        private void InitToolsTheme()
        {
            MainColor = Color.FromHex("#44679f");
            StatusBarColor = Color.FromHex("#44679f");
            InformationIcone = InfoIconBlue;
            ListItemHasArrow = true;
            HasSearchBar = false;
        }

        /// <summary>
        /// Thickness is a struct, so v is a copy. Scaling it leaves the caller's value untouched
        /// and returns the scaled copy. For example, coefficient 1.5 turns (15, 0, 15, 0) into
        /// (22.5, 0, 22.5, 0).
        /// </summary>
        private static Thickness ThicknessConvert(double coefficient, Thickness v)
        {
            v.Left *= coefficient;
            v.Right *= coefficient;
            v.Top *= coefficient;
            v.Bottom *= coefficient;
            return v;
        }

        private double FontSizeConvert(int value)
        {
            // Read on each call, so sizes reflect the ratio at construction time. The constructor
            // is the only caller.
            var ratio = _deviceService.Sizing.GetLinearRatioToScale();

            return value * ratio;
        }

        /// <summary>
        /// Each assignment is followed by a PropertyChanged for that name so bound views refresh
        /// one value at a time. Private fields such as AmbulanceIcon are announced under their
        /// field names.
        /// </summary>
        public void SetDarkTheme()
        {
            // Set first, so any handler of the notifications below that calls InitHomeTheme or
            // InitThemeFromString already sees the dark state.
            _isDarkTheme = true;

            BackgroundColor = BackgroundColorDark;
            NotifyPropertyChanged(nameof(BackgroundColor));

            TextBlockBackGroundColor = TextBlockBackGroundColorDark;
            NotifyPropertyChanged(nameof(TextBlockBackGroundColor));

            ItemBackgroundColor = ItemBackgroundColorDark;
            NotifyPropertyChanged(nameof(ItemBackgroundColor));

            BotBarBackgroundColor = BotBarBackgroundColorDark;
            NotifyPropertyChanged(nameof(BotBarBackgroundColor));

            // All three text colours become white. OptionalTextColor keeps white afterwards
            // because InitThemeFromString only overwrites it in the light theme.
            TextColor = Color.White;
            NotifyPropertyChanged(nameof(TextColor));

            TextMediumColor = Color.White;
            NotifyPropertyChanged(nameof(TextMediumColor));

            OptionalTextColor = Color.White;
            NotifyPropertyChanged(nameof(OptionalTextColor));

            DarkGreyColor = Color.Transparent;
            NotifyPropertyChanged(nameof(DarkGreyColor));

            // Assigned without its own notification. StatusBarColor is left as it is, so
            // InitHomeTheme or a section method must run to recolour the status bar.
            LightStatusBar = false;
            AmbulanceIcon = AmbulanceIconDark;
            NotifyPropertyChanged(nameof(AmbulanceIcon));

            VSLIcon = VSLIconDark;
            NotifyPropertyChanged(nameof(VSLIcon));

            PersonalCarIcon = PersonalCarIconDark;
            NotifyPropertyChanged(nameof(PersonalCarIcon));

            DoubleIcon = DoubleIconDark;
            NotifyPropertyChanged(nameof(DoubleIcon));

            Btn_Active_Color = Color.White;
            NotifyPropertyChanged(nameof(Btn_Active_Color));

            Btn_Memo_Active = BTN_MEMO_ACTIVE_DARK;
            NotifyPropertyChanged(nameof(Btn_Memo_Active));

            Btn_Contacts_Active = BTN_CONTACTS_ACTIVE_DARK;
            NotifyPropertyChanged(nameof(Btn_Contacts_Active));

            Btn_Cotation_Active = BTN_COTATION_ACTIVE_DARK;
            NotifyPropertyChanged(nameof(Btn_Cotation_Active));

            Btn_Plus_Active = BTN_PLUS_ACTIVE_DARK;
            NotifyPropertyChanged(nameof(Btn_Plus_Active));

            HOME_ILLU = HOME_ILLU_DARK;
            NotifyPropertyChanged(nameof(HOME_ILLU));
        }

        /// <summary>
        /// Mirrors SetDarkTheme with the light values, and also notifies LightStatusBar.
        /// </summary>
        public void SetLightTheme()
        {
            _isDarkTheme = false;
            
            BackgroundColor = BackgroundColorLight;
            NotifyPropertyChanged(nameof(BackgroundColor));

            TextBlockBackGroundColor = Color.White;
            NotifyPropertyChanged(nameof(TextBlockBackGroundColor));

            ItemBackgroundColor = Color.White;
            NotifyPropertyChanged(nameof(ItemBackgroundColor));

            BotBarBackgroundColor = Color.White;
            NotifyPropertyChanged(nameof(BotBarBackgroundColor));

            TextColor = TextColorLight;
            NotifyPropertyChanged(nameof(TextColor));

            TextMediumColor = TextMediumColorLight;
            NotifyPropertyChanged(nameof(TextMediumColor));

            // Captures the MainColor of the current section at this moment. Later section changes
            // update it through InitThemeFromString.
            OptionalTextColor = MainColor;
            NotifyPropertyChanged(nameof(OptionalTextColor));

            DarkGreyColor = DarkGreyColorLight;
            NotifyPropertyChanged(nameof(DarkGreyColor));

            LightStatusBar = true;
            NotifyPropertyChanged(nameof(LightStatusBar));

            AmbulanceIcon = AmbulanceIconLight;
            NotifyPropertyChanged(nameof(AmbulanceIcon));

            VSLIcon = VSLIconLight;
            NotifyPropertyChanged(nameof(VSLIcon));

            PersonalCarIcon = PersonalCarIconLight;
            NotifyPropertyChanged(nameof(PersonalCarIcon));

            DoubleIcon = DoubleIconLight;
            NotifyPropertyChanged(nameof(DoubleIcon));

            Btn_Active_Color = BTN_ACTIVE_COLOR_LIGHT;
            NotifyPropertyChanged(nameof(Btn_Active_Color));

            Btn_Memo_Active = BTN_MEMO_ACTIVE_LIGHT;
            NotifyPropertyChanged(nameof(Btn_Memo_Active));

            Btn_Contacts_Active = BTN_CONTACTS_ACTIVE_LIGHT;
            NotifyPropertyChanged(nameof(Btn_Contacts_Active));

            Btn_Cotation_Active = BTN_COTATION_ACTIVE_LIGHT;
            NotifyPropertyChanged(nameof(Btn_Cotation_Active));

            Btn_Plus_Active = BTN_PLUS_ACTIVE_LIGHT;
            NotifyPropertyChanged(nameof(Btn_Plus_Active));

            HOME_ILLU = HOME_ILLU_LIGHT;
            NotifyPropertyChanged(nameof(HOME_ILLU));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every caller in this class passes the name explicitly, so the CallerMemberName default
        /// is not used. The event fires with no check that the value changed.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
