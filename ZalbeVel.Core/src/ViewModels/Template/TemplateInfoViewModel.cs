/*
 * Shows an Information node: Prepare stores it, and Initialize hides the top bar's cross and binds
 * its title and items. Because Prepare casts directly, a parameter of any other type throws
 * InvalidCastException.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalbeVel.Core.Models.Entities;
using MvvmCross.ViewModels;

namespace ZalbeVel.Core.ViewModels.Template
{
    public class TemplateInfoViewModel : PageViewModel
    {
        Information _dataIn;

        List<InformationItem> _subInfos;
        public List<InformationItem> SubInfos
        {
            get => _subInfos;
            set
            {
                _subInfos = value;
                RaisePropertyChanged(() => SubInfos);
            }
        }

        public override void Prepare(object parameter)
        {
            _dataIn = (Information)parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            TopNavBarViewModel.IsCrossVisible = false;

            TitrePage = _dataIn.Title;

            SubInfos = _dataIn.Items;
        }
    }
}
