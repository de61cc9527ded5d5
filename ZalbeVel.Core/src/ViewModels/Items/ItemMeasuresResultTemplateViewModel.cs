/*
 * Builds the display text for one result entry that carries measures. The constructor stores the
 * ResultItem, decides from the counter whether a separator shows, and then loadItems joins the
 * measures into Value and copies Title and Description. loadItems writes the backing fields
 * directly, so no change events fire, but the values are already in place before a view first
 * binds. The Has flags are computed from the current text each time they are read.
 */
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemMeasuresResultTemplateViewModel : ItemResultTemplateViewModel
    {
        /// <summary>
        /// The source entry, kept for loadItems, which reads it once during construction.
        /// </summary>
        ResultItem result;
        #region Fields
        private string _title;
        private string _description;
        private string _value;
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

        /// <summary>
        /// True when Title is neither null nor empty. Setting Title raises a change only for Title,
        /// not for this flag.
        /// </summary>
        public bool HasTitle
        {
            get { return !string.IsNullOrEmpty(Title); }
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

        public bool HasDescription
        {
            get { return !string.IsNullOrEmpty(Description); }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }

        public bool HasValue
        {
            get { return !string.IsNullOrEmpty(Value); }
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


        /// <summary>
        /// Each padding getter builds a new Thickness on every read, in left, top, right, bottom
        /// order.
        /// </summary>
        public Xamarin.Forms.Thickness LabelPadding
        {
            get
            {
                return new Xamarin.Forms.Thickness(20, 10, 20, 10);

            }
        }

        public Xamarin.Forms.Thickness DescriptionPadding
        {
            get
            {
                return new Xamarin.Forms.Thickness(20, 5, 20, 5);

            }
        }
        public Xamarin.Forms.Thickness ValuePadding
        {
            get
            {
                return new Xamarin.Forms.Thickness(20, 0, 20, 5);

            }
        }


        #endregion

        public ItemMeasuresResultTemplateViewModel(ResultItem param, int counter)
        {
            result = param;
            // Only entries after the first get a separator: counter 1 gives none, and counter 2 or
            // more gives one. Zero or a negative counter also gives none.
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

            // When Measures is null or empty, _value stays null, so HasValue is false.
            if (result.Measures != null && result.Measures.Count > 0)
            {
                var MeasuresList = new System.Collections.Generic.List<Measure>(result.Measures);
                for (var i = 0; i < MeasuresList.Count; i++)
                {
                    if (i == 0)
                    {
                        // The first measure's AlernativeText must not be null, because StartsWith
                        // is called on it. Text that starts with a dash or a space is appended as
                        // it is; otherwise a space is inserted. For example, Value 10 with "cm"
                        // gives "10 cm", and Value 10 with "-2" gives "10-2".
                        if (MeasuresList[i].AlernativeText.StartsWith("-") || MeasuresList[i].AlernativeText.StartsWith(" "))
                        {
                            _value = MeasuresList[i].Value + MeasuresList[i].AlernativeText;
                        }
                        else
                        {
                            _value = MeasuresList[i].Value + " " + MeasuresList[i].AlernativeText;
                        }
                    }
                    else
                    {
                        // Each later measure is joined with " + " and always gets a space before
                        // its text, with no prefix test. For example, a second measure 5 with "mm"
                        // turns "10 cm" into "10 cm + 5 mm".
                        _value = _value + " + " + MeasuresList[i].Value + " " + MeasuresList[i].AlernativeText;
                    }

                }
            }
            // A null or empty title leaves _title null, which keeps HasTitle false. Description
            // follows the same rule below.
            if (!string.IsNullOrEmpty(result.Title))
            {
                _title = result.Title;

            }
            if (!string.IsNullOrEmpty(result.Description))
            {
                _description = result.Description;

            }


        }

    }
}
