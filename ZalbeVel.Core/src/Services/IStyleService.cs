using System;
using Xamarin.Forms;

namespace ZalbeVel.Core.Services
{
    /// <summary>
    /// Le Service STYLE permet de changer les valeurs des CONSTANTES de manière 
    /// dynamiques
    /// </summary>
    public interface IStyleService
    {
        // Attribut de Hauteurs
        int HeightButton { get; set; }

        /// <summary>
        /// Height of the check/validate buttons, set apart from the general button height.
        /// </summary>
        int HeightButtonCheckValidate { get; set; }

        // Attribut de FontSize
        double BigTitleSize { get; set; }
        double TitleSize { get; set; }
        double TextSize { get; set; }
        double SmallSize { get; set; }

        // Attribut des boutons oui non
        int YesNoButtonHeight { get; set; }
        int YesNoButtonWidth { get; set; }
        int YesNoSwitchButtonHeight { get; set; }

        // Attribut de Marges
        Thickness MarginLabel { get; set; }
        Thickness MarginBottomButton { get; set; }
        Thickness YesNoQuestionViewCellMargin { get; set; }

        // Attribut des matrise de tensions
        Thickness RulerPadding { get; set; }
        Thickness SliderPadding { get; set; }

        // Attribut de StatusBar
        bool LightStatusBar { get; set; }

        // Attribut de Couleurs
        Color MainColor { get; set; }
        Color StatusBarColor { get; set; }

        /// <summary>
        /// Raised when MainColor changes so views built from it can refresh.
        /// </summary>
        event EventHandler MainColorHandler;

        Color TextColor { get; set; }
        Color TextMediumColor { get; set; }
        Color OptionalTextColor { get; set; }
        Color BackgroundColor { get; set; }
        Color TextBlockBackGroundColor { get; set; }
        Color ItemBackgroundColor { get; set; }
        Color BotBarBackgroundColor { get; set; }
        Color DarkGreyColor { get; set; }

        /// <summary>
        /// Colour and icon names for the active state of each bottom bar button.
        /// </summary>
        Color Btn_Active_Color { get; set; }
        string Btn_Memo_Active { get; set; }
        string Btn_Cotation_Active { get; set; }
        string Btn_Contacts_Active { get; set; }
        string Btn_Plus_Active { get; set; }

        /// <summary>
        /// Colour and icon names for the inactive state of each bottom bar button.
        /// </summary>
        Color Btn_Inactive_Color { get; set; }
        string Btn_Memo_Inactive { get; set; }
        string Btn_Cotation_Inactive { get; set; }
        string Btn_Contacts_Inactive { get; set; }
        string Btn_Plus_Inactive { get; set; }

        string Icone { get; set; }
        string FlecheIcone { get; set; }
        string InformationIcone { get; set; }

        // Est-ce que l'on affiche la recherche en header des pages.
        bool HasSearchBar { get; set; }

        // Attribut de theme des items.
        bool ListItemHasArrow { get; set; }

        /// <summary>
        /// Getter form of HeightButton; keep it consistent with the property.
        /// </summary>
        int getHeightButton();

        // Setter des hauteurs
        void setHeightButton(int height);

        // Setter des margins
        Thickness getMarginLabel();

        void setMarginLabel(Thickness margin);

        /// <summary>
        /// Getter form of HasSearchBar.
        /// </summary>
        bool GetHasSearchBar();

        /// <summary>
        /// Resets styling to the home page theme.
        /// </summary>
        void InitHomeTheme();

        /// <summary>
        /// Selects a theme by case name; names outside the known cases are not defined here.
        /// </summary>
        void InitThemeFromString(string caseName);

        /// <summary>
        /// Builds a formatted string with bold parts at the given font size, default 16.
        /// </summary>
        FormattedString FormatBold(string label, int fontsize = 16);

        /// <summary>
        /// Maps a logical icon name to the resource name to display.
        /// </summary>
        string GetIcon(string iconName);

        // Change le style de l'application en dark 
        void SetDarkTheme();

        /// <summary>
        /// Restores the light theme after SetDarkTheme.
        /// </summary>
        void SetLightTheme();
    }
}
