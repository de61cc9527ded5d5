/*
 * SQLite-mapped contact row for an insurance office: organism, phone, category, department and zip
 * codes, legal mention and opening hours. Every column is marked NotNull, so SQLite-net rejects
 * inserting or updating a contact that has any null field.
 */
using SQLite;

namespace ZalbeVel.Core.Models.EntitiesOld
{
    public class Contact : Entity{


        [NotNull]
        public string OrganismCPAM { get; set; }

        [NotNull]
        public string Phone { get; set; }

        [NotNull]
        public string Category { get; set; }

        [NotNull]
        public string DepartmentCode { get; set; }

        [NotNull]
        public string ZipCode { get; set; }

        [NotNull]
        public string LegalMention { get; set; }

        [NotNull]
        public string OpeningTime { get; set; }

    }
}
