/*
 * Question screen offering a list of Choices. It has a description, an information block, an
 * optional preselected DefaultChoice, and the text for its validate button.
 */
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class MultipleChoice : Content
    {
        public MultipleChoice()
        {
        }
        public Information Information { get; set; }
        public string Description { get; set; }
        public List<Choice> Choices { get; set; }
        public Choice DefaultChoice { get; set; }
        public string DefaultValidateText { get; set; }
    }
}
