/*
 * Reads the stored postal code from the Settings table, selecting only the CodePostal column, so
 * only that field is filled in on the returned objects. It returns the first row's code, or null
 * when the table has no rows.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ZalbeVel.Core.Models.EntitiesOld;

namespace ZalbeVel.Core.Models.Repositories
{
    public class SettingsRepository : Repository<SettingsEntity>
    {
        public async Task<string> GetCurrentCodePostal()
        {

            var settings = await getConnection().QueryAsync<SettingsEntity>("select CodePostal from Settings");

            if (settings != null && settings.Count > 0)
            {
                SettingsEntity set = settings.ElementAt(0);
                Console.WriteLine("DB get Dept : " + settings.Count + "code current : " + set.Id);
                return set.CodePostal;
            }

            return null;

        }

    }
}
