/*
 * A whole-number value with its unit, plus an alternative text for the measure.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Measure: Entity
    {
        public Measure() { }

        public int Value { get; set; }
        public string Unit { get; set; }
        public string AlernativeText { get; set; }

    }
}
