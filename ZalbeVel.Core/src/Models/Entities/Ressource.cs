/*
 * A titled link; Memo uses one for its PDF source.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Ressource: Entity
    {
        public string Title { get; set; }
        public string Link { get; set; }
    }
}
