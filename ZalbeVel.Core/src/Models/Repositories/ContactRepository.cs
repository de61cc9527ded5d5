/*
 * Reads contact rows from the on-device SQLite table through the connection inherited from
 * Repository. It can return every row, or only the rows whose ZipCode matches a given code.
 * Matching is done in memory after the whole table is loaded, so each lookup reads every contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVel.Core.Models.EntitiesOld;

namespace ZalbeVel.Core.Models.Repositories
{
    public class ContactRepository : Repository<Contact>
    {

        /// <summary>
        /// Fetch the contacts for a given zip code
        /// </summary>
        /// <param name="ZipCode"></param>
        /// <returns>Empty list if zip code not found in database</returns>
        public async Task<List<Contact>> GetForZipCodeAsync(string ZipCode)
        {
            Trace("GetForDepartmentAsync ansked with ? " + ZipCode);
            // The full table is loaded first and then filtered below, so no SQL WHERE clause is
            // involved.
            var allContacts = await getConnection().Table<Contact>().ToListAsync();
            List<Contact> contactsFound = new List<Contact>();
            Trace("GetForDepartmentAsync contacts initialized");

            foreach (Contact contact in allContacts)
            {
                // This is an exact, case-sensitive ordinal comparison, so "75001 " does not match
                // "75001". A null argument throws here as soon as the table has at least one row.
                // An unknown code returns an empty list.
                if (ZipCode.Equals(contact.ZipCode))
                {
                    contactsFound.Add(contact);
                }
            }

            Trace($"GetForDepartmentAsync {contactsFound.Count} item(s) found");
            return contactsFound;
        }
        /// <summary>
        /// Fetch all the contacts
        /// </summary>
        /// <returns>All the contacts of the table</returns>
        public async Task<List<Contact>> GetAllContactsAsync()
        {
            Trace($"{nameof(GetAllContactsAsync)}");
            var contacts = await getConnection().Table<Contact>().ToListAsync();
            int nbOfContacts = 0;
            // The count is used only for the trace message; the list itself is returned unchanged.
            if (contacts != null)
            {
                nbOfContacts = contacts.Count;
            }

            Trace($"{nameof(GetAllContactsAsync)} {nbOfContacts} contact(s) found");
            return contacts;
        }

        void Trace(string message)
        {
        }
    }
}
