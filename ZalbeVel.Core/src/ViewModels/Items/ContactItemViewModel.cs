/*
 * Exposes one contact entry's category, opening hours, legal mention and phone for display, and
 * offers a command that dials the phone. The command logs and sends a statistic on the category,
 * strips spaces from the number and opens the platform dialer; a dialer exception becomes an alert
 * on the main page instead of propagating.
 */
using System;
using System.Windows.Input;
using ZalbeVel.Core.Models.EntitiesOld;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Contact = ZalbeVel.Core.Models.EntitiesOld.Contact;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class ContactItemViewModel : ItemViewModel
    {
        private Contact _contact;
        const string SmallTelephoneIcon = "ZalbeVel.Core.Images.phone.png";

        public string Category => _contact.Category;
        public string LegalMention => _contact.LegalMention;
        public string OpeningTime => _contact.OpeningTime;
        public string Phone => _contact.Phone;
        public string SmallTelephone => SmallTelephoneIcon;
        public int HeightImage => 20;

        public ContactItemViewModel(Contact contact)
        {
            Trace("ContactsViewModel contruction");
            _contact = contact;
        }

        public ICommand PhoneCallCommand
        {
            get
            {
                // A new command is built on each read of the property; the async lambda awaits the
                // alert task whenever one is shown.
                return new MvxCommand(async () => { await CallPhoneToContact(); });
            }
        }

        /// <summary>
        /// Returns a completed task, or the alert's when the dialer fails; dialing itself is
        /// synchronous.
        /// </summary>
        private System.Threading.Tasks.Task CallPhoneToContact()
        {
            SendStat("Appel sur la catégorie " + Category);
            Trace("Appel sur la catégorie " + Category);
            // Spaces are removed, so "01 23 45" is dialed as "012345"; the emptiness test below
            // checks the raw value.
            string phoneNumber = _contact.Phone.Replace(" ", "");
            if (_contact.Phone == "")
                return System.Threading.Tasks.Task.FromResult(true);
            else
            {
                try
                {
                    // A failure to open the dialer (no telephony, invalid number) is told in an
                    // alert, as the app's other messages are.
                    PhoneDialer.Open(phoneNumber);
                }
                catch (Exception)
                {
                    return Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Appel impossible", "Le numéro " + Phone + " ne peut pas être appelé depuis cet appareil.", "OK");
                }
            }
            return System.Threading.Tasks.Task.FromResult(true);
        }
    }
}
