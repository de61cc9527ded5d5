/*
 * A memo sheet: its name, short name, linked PDF resource and the root content node that the memo
 * opens on.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Memo : Entity
    {
        public Memo()
        {
        }

        public string Name { get; set; }
        public string ShortName { get; set; }
        public Ressource PdfFileSource { get; set; }

        public Content Content { get; set; }
    }
}
