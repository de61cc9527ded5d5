/*
 * Carousel content node; it adds nothing to Content's Title and inherited Id.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Carousel: Content
    {


    }
}
