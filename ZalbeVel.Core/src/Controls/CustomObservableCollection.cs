using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// Observable collection that can tell its list that one item changed, so that only that row
    /// is drawn again.
    /// </summary>
    public class CustomObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Raises a replace of the item by itself; a null or absent item changes nothing.
        /// </summary>
        public void ReportItemChange(T item)
        {
            var index = item == null ? -1 : IndexOf(item);
            if (index < 0)
                return;

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, item, index));
        }
    }
}
