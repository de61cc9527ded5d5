/*
 * Backs a list row made of a label and a payload object of any type. Tapping the row pushes a
 * breadcrumb level, sends a statistic keyed on the payload's runtime type and navigates to the
 * screen for that payload through GoToNextScreen. A Memo payload uses its short name as the
 * breadcrumb, and any other payload uses the row label.
 */
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.Commands;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemArrowCellViewModel : ItemViewModel
    {
        readonly object _item;

        private Thickness MarginStack => new Thickness(25f, 0, 22f, 0);

        private int FontSizeLabel => 16;

        private int HeightImage => 11;

        private Thickness MarginImage => new Thickness(10f, 10f, 10f, 10f);

        public string Label { get; set; }

        public ItemArrowCellViewModel(object parameter, string label)
        {
            _item = parameter;
            Label = label;
        }

        public ICommand OpenItemCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("Opening " + Label);

                    // This is an exact type comparison, so a subclass of Memo takes the else
                    // branch and uses the label.
                    if (_item.GetType() == typeof(Memo))
                    {
                        Memo _selectedMemo = (_item as Memo);
                        ContextService.AddLevelBreadCrumbs(_selectedMemo.ShortName);
                    } else {
                        ContextService.AddLevelBreadCrumbs(Label);

                        // Under this first-level title the label is also stored as the shared
                        // context data before navigation.
                        if (ContextService.TitleFirstLevel == "Assistants Médicaux")
                        {
                            ContextService.Data = Label;
                        }
                    }

                    Trace(" Title second level (context) : " + ContextService.TitleSecondLevel);

                    statisticsService.SendStat(_item.GetType());
                    GoToNextScreen(_item);                 
                });
            }
        }
    }
}
