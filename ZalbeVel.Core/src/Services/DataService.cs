/*
 * Reads the current postal code from the stored settings and contacts from the contact repository,
 * and gives callers blocking wrappers over these async calls. Each public synchronous method
 * blocks on a private async helper, which runs the repository call on the thread pool. The
 * department code comes from chaining two lookups: the postal code from settings, then the first
 * contact found for that postal code.
 */
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.Models.Repositories;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SettingsEntity = ZalbeVel.Core.Models.EntitiesOld.SettingsEntity;

namespace ZalbeVel.Core.Services
{
    public class DataService : BaseService, IDataService
    {
        private readonly ContactRepository _contactRepository;
        private readonly SettingsRepository _settingsRepository;

        /// <summary>
        /// Both repositories come from the MvvmCross container, so they must be registered before
        /// this service is built.
        /// </summary>
        public DataService()
        {
            _contactRepository = Mvx.IoCProvider.Resolve<ContactRepository>();
            _settingsRepository = Mvx.IoCProvider.Resolve<SettingsRepository>();
        }

        public string GetCurrentCodePostal()
        {
            try
            {
                var res = GetCurrentCodePostalAsync();
                // Reading Result blocks until the lookup ends. A fault or exception is caught and
                // logged, and it gives "" just as a null result does.
                if (res?.Status != TaskStatus.Faulted && res?.Result != null)
                    return res.Result;
            }
            catch (Exception ex)
            {
                Trace("Erreur lors de la récupération du code postal : " + ex.Message);
            }
            return "";
        }

        public string GetCurrentDeptCode()
        {
            string code = string.Empty;

            try
            {
                string cp = GetCurrentCodePostal();
                // First throws when no contact matches the postal code, and the catch then returns
                // the empty code.
                code = GetContactsByZipCode(cp).First().DepartmentCode;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return code;
        }

        public async Task<SettingsEntity> GetCurrentSettings()
        {
            return await _settingsRepository.GetFirstAsync().ConfigureAwait(false);
        }

        public List<Contact> GetContactsByZipCode(string zipCode)
        {
            // Result blocks the caller. The async chain uses Task.Run and ConfigureAwait(false),
            // so it does not wait on the caller's context to finish. Failures come back wrapped in
            // an AggregateException.
            return GetContactsByZipCodeAsync(zipCode).Result;
        }

        public void UpdateSetting(SettingsEntity entity)
        {
            // Waited for, so the caller goes on once the settings are stored, and a failed save
            // reaches it.
            UpdateSettingAsync(entity).Wait();
        }

        public List<Contact> GetAllContacts()
        {
            return GetAllContactsAsync().Result;
        }

        private async Task<string> GetCurrentCodePostalAsync()
        {
            Trace("GetCurrentCodePostalAsync()");
            // Task.Run starts the repository call on a thread-pool thread instead of the thread
            // that is blocking on the result.
            return await Task.Run(async () => await _settingsRepository.GetCurrentCodePostal()).ConfigureAwait(false);
        }

        private async Task<List<Contact>> GetAllContactsAsync()
        {
            Trace("GetAllContactsAsync()");
            return await Task.Run(async () => await _contactRepository.GetAllContactsAsync()).ConfigureAwait(false);
        }

        private async Task<List<Contact>> GetContactsByZipCodeAsync(string zipCode)
        {
            Trace($"GetContactsByZipCodeAsync({zipCode})");
            return await Task.Run(async () => await _contactRepository.GetForZipCodeAsync(zipCode)).ConfigureAwait(false);
        }

        private async Task UpdateSettingAsync(SettingsEntity entity)
        {
            Trace($"UpdateSettingAsync({entity})");
            await Task.Run(async () => await _settingsRepository.SaveAsync(entity)).ConfigureAwait(false);
        }

        public string CleanSpecialChars(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            // The text is lowercased first, so the replacements only need to handle lowercase
            // letters: "Été" becomes "été" and then "ete". Accents other than these four are left
            // as they are.
            return text.ToLower()
                       .Replace("é", "e")
                       .Replace("è", "e")
                       .Replace("ë", "e")
                       .Replace("ô", "o");
        }
    }
}
