/*
 * Prepares one result entry with a title, an optional description and a list of option strings, in
 * one of two layouts. loadItems picks the layout from the title: one exact title goes to Title2
 * with a dash bullet and sets ReversedCase, and any other non-empty title goes to Title1 with a
 * round bullet and sets NormalCase. The two flags are always set together, so at most one is true.
 * A null or empty title sets neither and leaves both titles and the bullet null.
 */
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.ViewModels.Items
{
    internal class ItemResultOptionTemplateViewModel : ItemResultTemplateViewModel
    {
        ResultItem result;
        #region Fields
        private string _title1;
        private string _title2;
        private string _description;
        private string _bulletPoint;
        #endregion

        #region Properties
        public string Title1
        {
            get { return _title1; }
            set
            {
                _title1 = value;
                RaisePropertyChanged(nameof(Title1));
            }
        }

        public string Title2
        {
            get { return _title2; }
            set
            {
                _title2 = value;
                RaisePropertyChanged(nameof(Title2));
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

        /// <summary>
        /// Set only by loadItems, for the one exact title. Together with NormalCase it selects
        /// which title row the view shows.
        /// </summary>
        private bool _reversedCase;
        public bool ReversedCase
        {
            get { return _reversedCase; }
            set
            {
                _reversedCase = value;
                RaisePropertyChanged(() => ReversedCase);
            }
        }

        /// <summary>
        /// True for every non-empty title other than the exact one. Both flags stay false when the
        /// title is null or empty.
        /// </summary>
        private bool _normalCase;
        public bool NormalCase
        {
            get { return _normalCase; }
            set
            {
                _normalCase = value;
                RaisePropertyChanged(() => NormalCase);
            }
        }

        /// <summary>
        /// LabelPadding1 leaves 10 above and 5 below, while LabelPadding2 leaves 0 above and 10
        /// below. Both use 15 at the sides.
        /// </summary>
        public Xamarin.Forms.Thickness LabelPadding1
        {
            get
            {
                return new Xamarin.Forms.Thickness(15, 10, 15, 5);

            }
        }

        public Xamarin.Forms.Thickness LabelPadding2
        {
            get
            {
                return new Xamarin.Forms.Thickness(15, 0, 15, 10);

            }
        }

        public Xamarin.Forms.Thickness DescriptionPadding
        {
            get
            {
                return new Xamarin.Forms.Thickness(15, 5, 15, 0);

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

        public ItemResultOptionTemplateViewModel(ResultItem param, int counter)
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
            if (!string.IsNullOrEmpty(result.Title))
            {
                // The comparison is exact and case-sensitive, so any other wording, including
                // different spacing or accents, takes the normal branch.
                if (result.Title == "Je peux prescrire l'achat d'un lit spécifique")
                {
                    _title2 = result.Title;
                    _bulletPoint = "-";
                    // Unlike the title and bullet fields, these flags go through their setters, so
                    // change events are raised during construction.
                    ReversedCase = true;
                    NormalCase = false;
                }
                else
                {
                    _title1 = result.Title;
                    _bulletPoint = "•";
                    ReversedCase = false;
                    NormalCase = true;
                }
            }
            // A null or empty description leaves _description null, so HasDescription is false.
            if (!string.IsNullOrEmpty(result.Description))
            {
                _description = result.Description;

            }
            // The option strings are copied into a new list, so later changes to the source list
            // do not show here. With null or no options the list stays empty and
            // IsResultOptionVisible is false.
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
