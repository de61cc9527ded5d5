/*
 * Root of the content model, giving every node an integer Id.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Entity
    {
       
        public int Id { get; set; }

        

    }
}
