/*
 * Presents one measure result as a title and a description taken from a string pair, with Item1 as
 * the title and Item2 as the description. The constructor fixes the subtitle font size at 16. Each
 * property raises a change notification, so later assignments refresh bound views.
 */
using System;
using ZalbeVel.Core.Models.Entities;
using Xamarin.Forms;
namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemMeasureResultTemplateViewModel : ItemResultTemplateViewModel
    {
        ResultItem result;

        string _title;
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }
        string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        int _fontSizeSubTitle;
        public int FontSizeSubTitle
        {
            get
            {
                return _fontSizeSubTitle;
            }

            set
            {
                _fontSizeSubTitle = value;
                RaisePropertyChanged(() => FontSizeSubTitle);
            }
        }

        /// <summary>
        /// A null pair throws on the first read of Item1.
        /// </summary>
        public ItemMeasureResultTemplateViewModel(Tuple<string, string> item)
        {
            FontSizeSubTitle = 16;
            Title = item.Item1;
            Description = item.Item2;
        }
    }
}
