/*
 * Wraps one carousel section's model and passes its title and text straight through, so Data must
 * be set before either is read.
 */
using ZalbeVel.Core.Models;

namespace ZalbeVel.Core.ViewModels.Items
{
    public class CarouselSectionItemViewModel
    {
        public DataSectionCarousel Data { get; set; }
        public string Title => Data.Title;
        public string Logo { get; set; }
        public string Text => Data.Text;
    }
}
