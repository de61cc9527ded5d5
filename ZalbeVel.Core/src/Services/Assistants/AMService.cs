/*
 * Computes medical-assistant objectives from JSON tables embedded in the assembly. IsInTension
 * looks up a department in the list kept for a specialty. CalculateObjectifs reads a specialty's
 * patient thresholds and an option's percentages, and GetPercent maps each of the FA and MT counts
 * to a percentage. Each count is then multiplied by its percentage. The value 99999 marks a count
 * below the lowest threshold or a failed lookup, and is then returned in both tuple slots. Every
 * call re-reads and re-parses its resource, since nothing is cached.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ZalbeVel.Core.Models.EntitiesOld;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.Services.Assistants
{
    /// <summary>
    /// Service for Assistant médical rules
    /// </summary>
    public class AMService : IAMService
    {
        /// <summary>
        /// Says if the dept is in tension for the specific specialite
        /// </summary>
        /// <param name="specialite"></param>
        /// <param name="dept"></param>
        /// <returns></returns>
        public bool IsInTension(string specialite, string dept)
        {
            var deptsStress = GetDeptsEnTension();

            List<string> depts = new List<string>();

            // An unknown specialty, or one mapped to a null or empty list, gives false.
            if (deptsStress.TryGetValue(specialite, out depts))
            {
                if (depts != null && depts.Any())
                {
                    // Only the argument is trimmed; list entries are compared exactly and
                    // case-sensitively.
                    return depts.Contains(dept.Trim());
                }
            }

            return false;
        }

        /// <summary>
        /// Calculates the FA and MT objectifs depending on the specialite and the option chosen
        /// </summary>
        /// <param name="specialite"></param>
        /// <param name="option"></param>
        /// <param name="FA"></param>
        /// <param name="MT"></param>
        /// <returns></returns>
        public Tuple<double, double> CalculateObjectifs(string specialite, string option, int FA, int MT = 0)
        {
            // First get percentiles depending on specialite
            var spePercentiles = GetSpePercentiles(specialite);
            // get percentiles and aides depends on objectifs
            var objPercentiles = GetObjPercentiles(option);
            // calculate objectif FA
            var fa = GetPercent(FA, spePercentiles.PercentilesFA, objPercentiles);

            // calculate objectifs MT

            double mt;
            // A specialty without MT thresholds gets mt = 0, so its MT objective comes out as 0.
            if (spePercentiles.PercentilesMT != null)
            {
                mt = GetPercent(MT, spePercentiles.PercentilesMT, objPercentiles);

                // Regle spécifique MT
                if (mt == 99999)
                {
                    // An MT count below its lowest threshold makes the whole result 99999, even
                    // when FA qualified.
                    fa = 99999;
                }
                else if (fa >= mt)
                {
                    // The FA percentage is capped at the MT one: fa 50 and mt 30 give fa 30.
                    fa = mt;
                }
            }
            else
            {
                mt = 0;
            }

            if (fa == 99999)
            {
                return new Tuple<double, double>(fa, fa);
            }
            else
            {

                // transform this percent value into a double for multiplication
                var faPercent = fa / 100;
                // fa and mt are doubles, so the division keeps fractions: 45 becomes 0.45.
                var mtPercent = mt / 100;

                // Example: FA 135 at 50 percent gives 67.5, rounded away from zero to 68.
                var faRound = Math.Round(FA * faPercent, MidpointRounding.AwayFromZero);
                var mtRound = Math.Round(MT * mtPercent, MidpointRounding.AwayFromZero);

                return new Tuple<double, double>(faRound, mtRound);
            }
        }

        private Dictionary<string, List<string>> GetDeptsEnTension()
        {
            var assembly = GetType().GetTypeInfo().Assembly;
            // The name must match the embedded file's resource path; a missing resource gives a
            // null stream, and the StreamReader then throws.
            Stream stream = assembly.GetManifestResourceStream("ZalbeVel.Core.Data.deptsTension.json");
            string text = "";

            using (StreamReader reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }

            return JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(text, 
                new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
        }
        /// <summary>
        /// Gets the seuils and percentiles for specialité corresponding to the user choise
        /// </summary>
        /// <param name="specialite"></param>
        /// <returns></returns>
        private SpePercentiles GetSpePercentiles(string specialite)
        {
            var assembly = GetType().GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream("ZalbeVel.Core.Data.spePercentiles.json");
            string text = "";

            using (var reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }

            // First throws when no entry's Title equals the specialty, and CalculateObjectifs does
            // not catch it.
            return JsonConvert.DeserializeObject<List<SpePercentiles>>(text, 
                new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto }).Where(x => x.Title == specialite).First();
        }

        /// <summary>
        /// Gets the percentiles for objectif corresponding to the user choise
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        private Percentiles GetObjPercentiles(string option)
        {
            var assembly = GetType().GetTypeInfo().Assembly;
            var stream = assembly.GetManifestResourceStream("ZalbeVel.Core.Data.objPercentiles.json");
            string text = "";

            using (var reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }
            var objectifs = JsonConvert.DeserializeObject<Objectifs>(text, 
                new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });

            Percentiles percentiles;

            // Option strings must match exactly. Any other value gives null, which GetPercent
            // turns into 99999 whatever the count.
            switch (option)
            {
                case "Tiers temps":
                    percentiles = objectifs.TiersTemps;
                    break;
                case "Mi temps":
                    percentiles = objectifs.MiTemps;
                    break;
                case "Temps complet":
                    percentiles = objectifs.TempsComplet;
                    break;
                default:
                    percentiles = null;
                    break;
            }

            return percentiles;
        }

        /// <summary>
        /// Walks the thresholds P30 to P95, which the checks assume ascend, and returns the
        /// percentage of the band the count falls in. A count at or above seuils.P50 but below P70
        /// gets percents.P50, and one at or above P95 gets percents.P95. Counts under P30 get
        /// 99999.
        /// </summary>
        private double GetPercent(int nbPat, Percentiles seuils, Percentiles percents)
        {
            try
            {
                if (nbPat < seuils.P30)
                    return 99999;
                if (nbPat < seuils.P50)
                    return percents.P30;
                if (nbPat < seuils.P70)
                    return percents.P50;
                if (nbPat < seuils.P90)
                    return percents.P70;
                if (nbPat < seuils.P95)
                    return percents.P90;
                return percents.P95;
            }
            catch 
            {
                // Any exception, such as null seuils or percents, also yields 99999.
                return 99999;
            }
        }
    }
}
