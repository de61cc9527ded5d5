/*
 * A titled pair of Percentiles sets, PercentilesFA and PercentilesMT.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class SpePercentiles
    {
        public string Title { get; set; }

        public Percentiles PercentilesFA { get; set; }

        public Percentiles PercentilesMT { get; set; }
    }
}
