/*
 * Base for the result template view models. It gives them fixed layout values for labels and an
 * information image, plus an InformationIcone string that raises a change when set. The Thickness
 * getters build a new value on every read, in left, top, right, bottom order, and the sizes are
 * constants.
 */
namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemResultTemplateViewModel : ItemViewModel
    {
        private string _InformationIcone;

        public Xamarin.Forms.Thickness PaddingLabel
        {
            get
            {
                return new Xamarin.Forms.Thickness(20, 4, 5, 4);

            }
        }

        public int LabelFontSize
        {
            get
            {
                return 14;

            }
        }

        public Xamarin.Forms.Thickness PaddingSecondLabel
        {
            get
            {
                return new Xamarin.Forms.Thickness(29, 8, 10, 8);

            }
        }

        public int HeightImage
        {
            get
            {
                return 18;

            }
        }

        public Xamarin.Forms.Thickness MarginImage
        {
            get
            {
                return new Xamarin.Forms.Thickness(29, 10, 10, 10);

            }
        }



        /// <summary>
        /// This is the only member here that holds state. Setting it raises a change through the
        /// expression form of RaisePropertyChanged.
        /// </summary>
        public string InformationIcone
        {
            get { return _InformationIcone; }
            set {
                _InformationIcone = value;    
                RaisePropertyChanged(() => InformationIcone);
            }
        }
    }
}
