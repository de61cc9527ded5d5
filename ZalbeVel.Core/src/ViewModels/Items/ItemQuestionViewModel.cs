/*
 * Base for question items that adds a Description which raises a change when set; picker and
 * yes/no items inherit it.
 */
namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemQuestionViewModel : ItemViewModel
    {
        #region Fields
        string _description;
        #endregion

        #region Properties

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }

        }

        #endregion
    }
}
