/*
 * Describes a calculator screen: option title and options list, titles for the NbMT and NbFA
 * inputs, an information block, an asterisk note, and the content shown next or on error.
 */
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class Calculator: Content
    {
        public string OptnTitle { get; set; }
        public Information Info { get; set; }
        public List<string> OptnsList { get; set; }
        public string NbMTTitle { get; set; }
        public string NbFATitle { get; set; }
        public string Asterix { get; set; }

        public Content NextContent { get; set; }
        public Content ErrorContent { get; set; }
    }
}
