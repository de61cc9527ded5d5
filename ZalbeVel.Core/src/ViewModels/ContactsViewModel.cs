/*
 * Shows the contacts linked to the value from GetCurrentCodePostal. Initialize loads them
 * synchronously through IDataService, keeps what IUtilService.CleanNoPhoneContacts returns, and
 * wraps each contact in a ContactItemViewModel. It then selects the contacts tab, sets the title
 * "Contacts" and hides the top bar's arrow and cross.
 */
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using System.Collections.Generic;
using System.Threading.Tasks;
using Contact = ZalbeVel.Core.Models.EntitiesOld.Contact;

namespace ZalbeVel.Core.ViewModels
{
    public class ContactsViewModel : PageViewModel
    {
        private IDataService _dataService;
        private IUtilService _utilService;

        public string _name { get; set; }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                this.RaisePropertyChanged(() => Name);
            }
        }



        private IReadOnlyList<ContactItemViewModel> _contacts;

        public IReadOnlyList<ContactItemViewModel> Contacts
        {
            get => _contacts;
            set
            {
                _contacts = value;
                this.RaisePropertyChanged(() => Contacts);
            }
        }

        public bool _contactListIsRefreshing { get; set; }

        public bool ContactListIsRefreshing
        {
            get => _contactListIsRefreshing;
            set
            {
                _contactListIsRefreshing = value;
                this.RaisePropertyChanged(() => ContactListIsRefreshing);
            }
        }


        public ContactsViewModel()
        {
            // Both services come from the IoC container.
            _dataService = Mvx.IoCProvider.Resolve<IDataService>();
            _utilService = Mvx.IoCProvider.Resolve<IUtilService>();
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            GetInfos();
            MenuNavBarViewModel.SelectContacts();
            TitrePage = "Contacts";
            TopNavBarViewModel.IsArrowVisible = false;
            TopNavBarViewModel.IsCrossVisible = false;
        }



        /// <summary>
        /// The refreshing flag is raised and lowered in the same synchronous call, around the
        /// lookup by the stored value.
        /// </summary>
        protected void GetInfos()
        {
            ContactListIsRefreshing = true;

            var cp = _dataService.GetCurrentCodePostal();
            var contacts = _dataService.GetContactsByZipCode(cp);
            CleanNoPhoneContacts(contacts);

            ContactListIsRefreshing = false;
        }



        /// <summary>
        /// Contacts gets a new list in one assignment, so a single change notice covers the whole
        /// set.
        /// </summary>
        private void CleanNoPhoneContacts(List<ZalbeVel.Core.Models.EntitiesOld.Contact> contacts)
        {
            var itemsList = new List<ContactItemViewModel>();
            foreach (var item in _utilService.CleanNoPhoneContacts(contacts))
            {
                itemsList.Add(new ContactItemViewModel(item));
            }
            Contacts = itemsList;
        }
    }
}
