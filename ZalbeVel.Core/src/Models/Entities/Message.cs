/*
 * Simple content node with a description and an image reference.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Message: Content
    {
        public string Description { get; set; }
        public string Image { get; set; }

    }
}
