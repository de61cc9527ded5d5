/*
 * Content block holding a list of information items under its inherited title.
 */
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class Information : Content
    {
        public Information()
        {
        }
        
        public List<InformationItem> Items { get; set; }
    }
}
