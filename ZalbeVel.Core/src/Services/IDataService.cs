using System.Collections.Generic;
using System.Threading.Tasks;
using ZalbeVel.Core.Models.EntitiesOld;

namespace ZalbeVel.Core.Services
{
    /// <summary>
    /// Reads postal code, department, settings and contacts from local storage.
    /// </summary>
    public interface IDataService
    {
        // Recupe du CP
        string GetCurrentCodePostal();

        // Recuperation du numero de dept
        string GetCurrentDeptCode();
        // Recupere un fichier settings
        Task<SettingsEntity> GetCurrentSettings();

        // Recupere une liste de contactpar CP
        List<Contact> GetContactsByZipCode(string zipCode);

        /// <summary>
        /// Persists a changed settings record; read it back with GetCurrentSettings.
        /// </summary>
        void UpdateSetting(SettingsEntity entity);

        // Recupere les infos depuis la base
        List<Contact> GetAllContacts();

        /// <summary>
        /// Also offered by IUtilService; keep both versions behaving alike.
        /// </summary>
        string CleanSpecialChars(string text);
    }
}
