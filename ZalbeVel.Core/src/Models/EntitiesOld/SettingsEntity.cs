/*
 * Row of the Settings table holding the chosen postal code and CguAccepted as an int.
 */
using SQLite;

namespace ZalbeVel.Core.Models.EntitiesOld
{
    [Table("Settings")]
    public class SettingsEntity : Entity{

        public string CodePostal { get; set; }
        public int CguAccepted { get; set; }

    }
}
