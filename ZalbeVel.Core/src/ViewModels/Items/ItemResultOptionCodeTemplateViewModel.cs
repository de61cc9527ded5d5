/*
 * Prepares one result entry shown as a title, an optional description and a bulleted list of
 * option strings. The constructor stores the ResultItem, sets the separator from the counter and
 * calls loadItems. loadItems fills the backing fields directly, before any binding reads them.
 * IsResultOptionVisible and HasDescription are computed from those fields each time they are read.
 */
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.ViewModels.Items
{
    internal class ItemResultOptionCodeTemplateViewModel : ItemResultTemplateViewModel
    {
        ResultItem result;
        #region Fields
        private string _title;
        private string _description;
        private string _bulletPoint;
        #endregion

        #region Properties
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        public string BulletPoint
        {
            get { return _bulletPoint; }
            set
            {
                _bulletPoint = value;
                RaisePropertyChanged(nameof(BulletPoint));
            }
        }

        public bool HasDescription
        {
            get { return !string.IsNullOrEmpty(Description); }
        }


        /// <summary>
        /// False for an empty list. loadItems always creates the list, so it is null only if the
        /// property is later set to null.
        /// </summary>
        public bool IsResultOptionVisible
        {
            get
            {
                return ResultOptionItems != null && ResultOptionItems.Count > 0;
            }
        }

        private List<string> _ResultOptionItems;
        public List<string> ResultOptionItems
        {
            get { return _ResultOptionItems; }
            set
            {
                _ResultOptionItems = value;
                RaisePropertyChanged(() => ResultOptionItems);
            }
        }

        public Xamarin.Forms.Thickness LabelPadding
        {
            get
            {
                // The title is padded 20 at the sides, with 10 above and 5 below.
                return new Xamarin.Forms.Thickness(20, 10, 20, 5);

            }
        }

        public Xamarin.Forms.Thickness DescriptionPadding
        {
            get
            {
                return new Xamarin.Forms.Thickness(0, 15, 0, 20);

            }
        }

        private bool _HasSeparator;

        public bool HasSeparator
        {
            get { return _HasSeparator; }
            set
            {
                _HasSeparator = value;
                RaisePropertyChanged(() => HasSeparator);
            }
        }
        #endregion

        public ItemResultOptionCodeTemplateViewModel(ResultItem param, int counter)
        {
            result = param;
            // A counter above 1 shows a separator; 1 or less hides it.
            if (counter > 1)
            {
                HasSeparator = true;
            }
            else
            {
                HasSeparator = false;
            }
            loadItems();
        }

        private void loadItems()
        {
            // The title is copied even when null or empty. Unlike the description, it is not
            // tested first.
            _title = result.Title;
            // Every entry of this template gets the same round bullet.
            _bulletPoint = "•";

            if (!string.IsNullOrEmpty(result.Description))
            {
                _description = result.Description;

            }
            // The option strings are copied into a new list, so later changes to
            // result.ResultItemOptions do not change what is shown. With null or no options the
            // list stays empty and IsResultOptionVisible is false.
            _ResultOptionItems = new List<string>();
            if (result.ResultItemOptions != null && result.ResultItemOptions.Count > 0)
            {
                foreach (string item in result.ResultItemOptions)
                {
                    _ResultOptionItems.Add(item);
                }
            }


        }

    }
}
