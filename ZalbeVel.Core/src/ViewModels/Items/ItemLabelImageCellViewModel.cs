/*
 * Holds one fixed label for a parameter row; the label is set once in the constructor and is
 * read-only afterwards, and the private margin, font and image sizes are constants for the row
 * layout.
 */
using MvvmCross.Commands;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemLabelImageCellViewModel : ItemViewModel
    {
        private string _cellLabel;

        private Thickness MarginStack => new Thickness(25f, 0, 22f, 0);

        private int FontSizeLabel => 16;

        private int HeightImage => 11;

        private Thickness MarginImage => new Thickness(10f, 10f, 10f, 10f);

        public string CellLabel { get => _cellLabel; }

        public ItemLabelImageCellViewModel(string parameter)
        {
            _cellLabel = parameter;
        }
    }
}
