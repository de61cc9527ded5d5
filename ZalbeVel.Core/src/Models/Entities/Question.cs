/*
 * Base question node that carries only its description text.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Question : Entity
    {
        public Question()
        {
        }

        public string Description { get; set; }
    }
}
