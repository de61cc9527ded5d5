/*
 * Plain data holder for one carousel slide: title, text, page indicator and text type, all as
 * strings.
 */
namespace ZalbeVel.Core.Models
{
    public class DataCarousel
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string PageIndicator { get; set; }
        public string TypeText { get; set; }
    }
}
