/*
 * Five percentile values, P30, P50, P70, P90 and P95, stored as doubles.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Percentiles
    {
        public double P30 { get; set; }

        public double P50 { get; set; }

        public double P70 { get; set; }

        public double P90 { get; set; }

        public double P95 { get; set; }
    }
}
