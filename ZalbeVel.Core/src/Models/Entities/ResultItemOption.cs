/*
 * A single result option holding only a description.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class ResultItemOption: Entity
    {
        public ResultItemOption()
        {
        }
        public string Description { get; set; }
    }
}
