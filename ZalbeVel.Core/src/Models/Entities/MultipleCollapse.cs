/*
 * Screen stacking several collapsible results under a description and additional information, with
 * a button that moves on to NextContent.
 */
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class MultipleCollapse: Content
    {
        public MultipleCollapse()
        {

        }
        public string Description { get; set; }
        public string AdditionalInformation { get; set; }

        public List<Collapse> CollapseList { get; set; }

        public string ButtonText { get; set; }

        public Content NextContent { get; set; }
    }
}
