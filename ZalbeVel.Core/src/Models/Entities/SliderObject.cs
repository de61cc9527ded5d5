/*
 * Slider screen with a description and minimum, maximum and limit values. SupContent and
 * InfContent are its two follow-up contents.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class SliderObject : Content
    {
        public string Description { get; set; }
        public int MaxValue { get; set; }
        public int MinValue { get; set; }
        public int LimitValue { get; set; }
        public Content SupContent { get; set; }
        public Content InfContent { get; set; }
    }
}
