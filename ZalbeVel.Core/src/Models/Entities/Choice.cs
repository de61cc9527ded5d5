/*
 * One selectable answer: its description, the content it leads to, and optional information.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Choice : Entity
    {
        public Choice()
        {
        }

        public string Description { get; set; }
        public Content ChoiceContent { get; set; }
        public Information Information { get;  set; }
    }
}
