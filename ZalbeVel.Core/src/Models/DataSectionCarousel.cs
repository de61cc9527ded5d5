/*
 * Plain data holder for one carousel section's title and text.
 */
namespace ZalbeVel.Core.Models
{
    public class DataSectionCarousel
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
