/*
 * One information entry: a title, a free description and a list of detail lines. It derives from
 * Entity rather than Content, so it declares its own Title.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace ZalbeVel.Core.Models.Entities
{
    public class InformationItem : Entity
    {
        public InformationItem()
        {
            
        }

        public string Title { get; set; }
        public List<string> Details { set; get; }
        public string Description { get; set; }
    }
}
