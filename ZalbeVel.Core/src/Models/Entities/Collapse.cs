/*
 * Collapsible result node; it inherits every field from Result unchanged.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Collapse: Result
    {

    }
}
