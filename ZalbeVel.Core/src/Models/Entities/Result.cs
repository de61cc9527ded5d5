/*
 * Base result screen: description, result items, a main and a complement information block, and
 * the next content with its button text. Collapse, ResultCard, ResultMeasure, ResultMessage and
 * ResultSideBySide all extend it.
 */
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class Result : Content
    {
        public Result()
        {
        }

        public string Description { get; set; }
        public List<ResultItem> Items { get; set; }
        public Information ComplementInformation { get; set; }
        public Information Information { get; set; }
        public Content NextContent { get; set; }
        public string NextContentButtonText { get; set; }
    }
}
