/*
 * A named category with a short name and the list of memos it groups.
 */
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class Category : Entity
    {
        public Category()
        {
        }

        public string Name { get; set; }
        public string ShortName { get; set; }
        public List<Memo> Memos { get; set; }
    }
}
