/*
 * A Choice that also names an icon to display with it.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class IconChoice : Choice
    {
        public IconChoice()
        {

        }
        public string Icon { get; set; }
    }
}
