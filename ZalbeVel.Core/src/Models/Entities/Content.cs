/*
 * Base node for all screen content, adding a Title to Entity's integer Id.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Content : Entity
    {
        public Content()
        {
        }
        public string Title { get; set; }
    }
}
