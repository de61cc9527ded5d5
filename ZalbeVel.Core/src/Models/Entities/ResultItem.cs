/*
 * One line of a result: title and description, a total Measure with its component Measures, an
 * information block and options as plain strings. Measure and Duration are also kept as text; the
 * string property named Measure shares its name with the Measure type.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace ZalbeVel.Core.Models.Entities
{
    public class ResultItem : Entity
    {
        public ResultItem()
        {

        }
        public string Title { get; set; }
        public string Description { get; set; }
        public Measure Total { get; set; }
        public List<Measure> Measures { get; set; }
        public Information Information { get; set; }
        public List<string> ResultItemOptions { get; set; }
        public string Measure { get; set; }
        
        public string Duration { get; set; }
    }
}
