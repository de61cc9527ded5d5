/*
 * Holds the display state of one carousel page: the title and text come from a DataCarousel model,
 * with the title upper-cased, while the image, logo, page indicator and type label are set
 * separately. The Has* flags and the height getters are derived from those strings, so an empty
 * logo or title image reports a height of 0 instead of reserving space. Up to two optional
 * sections hang off the page as CarouselSectionItemViewModel instances, and each section's title
 * is upper-cased here too.
 */
using System;
using ZalbeVel.Core.Models;
using Xamarin.Forms;
namespace ZalbeVel.Core.ViewModels.Items
{
    public class CarouselItemViewModel:ItemViewModel
    {
        public DataCarousel Data { get; set; }

        /// <summary>
        /// A null Data or a null title both give null, which HasTitle treats as no title; ToUpper
        /// follows the current culture.
        /// </summary>
        public string Title => Data?.Title?.ToUpper();
        public string Text => Data?.Text;
        public string TitleImage { get; set; }
        public string Logo { get; set; }

        public string PageIndicator { get; set; }

        public string TypeText { get; set; }

        public bool HasTitleImage => !string.IsNullOrEmpty(TitleImage);
        public bool HasLogo => !string.IsNullOrEmpty(Logo);

        public bool HasTitle => !string.IsNullOrEmpty(Title);
        public bool HasText => !string.IsNullOrEmpty(Text);

        public bool HasFirstSection => FirstSection != null;
        public bool HasSecondSection => SecondSection != null;



        /// <summary>
        /// Unlike the auto-properties, this colour and the three height properties raise change
        /// notifications when they are set.
        /// </summary>
        private Color _typeTextColor = Color.FromHex("#696969");
        public Color TypeTextColor
        {
            get
            {
                return _typeTextColor;
            }

            set
            {
                _typeTextColor = value;
                RaisePropertyChanged(() => TypeTextColor);
            }
        }


        private int _logoHeight = 65;
        public int LogoHeight
        {
            get
            {
                // With no logo the height reads as 0 whatever was stored, e.g. the default 65
                // reads as 0 when Logo is null or empty.
                if (!HasLogo)
                    return 0;
                return _logoHeight;
            }

            set
            {
                _logoHeight = value;
                RaisePropertyChanged(() => LogoHeight);
            }
        }

        private int _sectionLogoHeight = 35;
        public int SectionLogoHeight
        {
            get
            {
                return _sectionLogoHeight;
            }

            set
            {
                _sectionLogoHeight = value;
                RaisePropertyChanged(() => SectionLogoHeight);
            }
        }


        private int _titleImageHeight = 97;
        public int TitleImageHeight
        {
            get
            {
                // The same rule as LogoHeight: the stored 97 is returned only when TitleImage is
                // non-empty.
                if (!HasTitleImage)
                    return 0;
                return _titleImageHeight;
            }

            set
            {
                _titleImageHeight = value;
                RaisePropertyChanged(() => TitleImageHeight);
            }
        }

        public CarouselSectionItemViewModel FirstSection { get; set; }
        public string FirstSectionTitle => FirstSection?.Title?.ToUpper();


        public CarouselSectionItemViewModel SecondSection { get; set; }
        public string SecondSectionTitle => SecondSection?.Title?.ToUpper();

    }
}
