/*
 * Lets the user pick an organism entry in order to set their postal code. Initialize titles the
 * page, shows the back arrow instead of the close cross, reads the department code in use and
 * loads the selectable list through TemplateValidateDeptViewModel.GetAllOrganism. Validation
 * copies the selected entry's postal code into the current settings, saves them and returns to the
 * home page.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Commands;
using ZalbeVel.Core.Models;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using ZalbeVel.Core.ViewModels.Template;
using ZalbeVel.Core.Models.EntitiesOld;
using MvvmCross;

namespace ZalbeVel.Core.ViewModels.Parameters
{
    public class ChangePostalCodeViewModel : PageViewModel
    {
        IDataService _dataService;

        CPAMcode _selectedItem;
        public CPAMcode SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }


        ObservableCollection<CPAMcode> _items;
        public ObservableCollection<CPAMcode> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        string _deptInUse;
        public string DeptInUse
        {
            get
            {
                return _deptInUse;
            }
            set
            {
                _deptInUse = value;
                RaisePropertyChanged("DeptInUse");
            }
        }

        bool _underListVisible;
        public bool UnderListVisible
        {
            get
            {
                return _underListVisible;
            }
            set
            {
                _underListVisible = value;
                RaisePropertyChanged("UnderListVisible");
            }
        }

        public ICommand ValidateCommand
        {
            get
            {
                return new MvxCommand(async () => {
                    // Nothing happens unless an entry with a department number is selected, and
                    // this test also covers a null selection.
                    if (SelectedItem?.NumDepartement == null)
                        return;
                    // Settings are fetched fresh at validation time, and only CodePostal is
                    // replaced before they are saved.
                    var settings = await (_dataService.GetCurrentSettings()); ;
                    settings.CodePostal = SelectedItem.CodePostal;
                    _dataService.UpdateSetting(settings);
                    GoHomePage();
                });
            }
        }

        public ChangePostalCodeViewModel()
        {
            // The service is resolved from the MvvmCross IoC container in the constructor, so it
            // is available before Initialize runs.
            _dataService = Mvx.IoCProvider.Resolve<IDataService>();
        }

        public async override System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
            TitrePage = "Changer mon numéro de département";
            TopNavBarViewModel.IsCrossVisible = false;
            TopNavBarViewModel.IsArrowVisible = true;

            DeptInUse = _dataService.GetCurrentDeptCode();
            Items = TemplateValidateDeptViewModel.GetAllOrganism(_dataService);
        }
    }
}
