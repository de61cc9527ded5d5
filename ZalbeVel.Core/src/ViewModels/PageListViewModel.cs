/*
 * Page view model for screens with a list whose height follows its item count; ListHeight starts
 * at 150 after Initialize.
 */
using ZalbeVel.Core.ViewModels.Items;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels
{
    public class PageListViewModel : PageViewModel
    {
        #region properties
        // We set the dimension dynamically
        private int _dataListSize;
        /// <summary>
        /// A positive count sets ListHeight to 80 per item, so 5 items give 400; zero or a negative
        /// count leaves ListHeight unchanged.
        /// </summary>
        public int DataListSize
        {
            get { return _dataListSize; }
            set
            {
                _dataListSize = value;
                if (_dataListSize > 0) {
                    ListHeight = _dataListSize * 80;
                }
            }
        }

        private int _listHeight;
        public int ListHeight
        {
            get { return _listHeight; }
            set
            {
                _listHeight = value;
                RaisePropertyChanged("ListHeight");
            }
        }
        #endregion properties
        public override async Task Initialize()
        {
            await base.Initialize();
            this._listHeight = 150;
        }
    }
}
