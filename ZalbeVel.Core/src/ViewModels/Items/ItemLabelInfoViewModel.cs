/*
 * Represents one labelled question that may carry an Information entry, built from a title and
 * information pair plus its position. The index gives an automation id, e.g. index 3 gives
 * "question3info". Tapping the info control pushes an "information" breadcrumb and navigates to
 * the information screen, but only when Info is set; any failure is traced and swallowed.
 */
using System;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross.Commands;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ItemLabelInfoViewModel : ItemViewModel
    {
        public string Title { get; set; }
        public Information Info { get; set; }
        public bool HasInformations => Info != null;

        public string InfoAutomationId { get; set; }

        public ItemLabelInfoViewModel(Tuple<string, Information> parameter, int index)
        {
            Title = parameter.Item1;
            Info = parameter.Item2;
            InfoAutomationId = $"question{index}info";
        }

        public ICommand InfoTapCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    try
                    {
                        if (Info != null) {
                            ContextService.AddLevelBreadCrumbs("information");
                            GoToNextScreen(Info);
                        }
                    }
                    catch (Exception e)
                    {
                        Trace("Exception :" + e?.ToString());
                    }
                });
            }
        }
    }
}
