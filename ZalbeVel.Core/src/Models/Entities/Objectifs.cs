/*
 * Three Percentiles sets, one each for TiersTemps, MiTemps and TempsComplet.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class Objectifs
    {
        public Percentiles TiersTemps { get; set; }

        public Percentiles MiTemps { get; set; }

        public Percentiles TempsComplet { get; set; }
    }
}
