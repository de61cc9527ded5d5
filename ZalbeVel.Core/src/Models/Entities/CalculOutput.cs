/*
 * Describes a calculation output screen: subtitle, label/value pairs and side note. FAValue and
 * MTValue are each framed by their own heading and trailing texts. A button with ButtonText leads
 * to NextContent.
 */
using System;
using System.Collections.Generic;

namespace ZalbeVel.Core.Models.Entities
{
    public class CalculOutput: Content
    {
        public string Subtitle { get; set; }
        public List<Tuple<string, string>> Items { get; set; }
        public string SideNote { get; set; }
        public string FAHeadingText { get; set; }
        public double FAValue { get; set; }
        public string FATrailingText { get; set; }
        public string MTHeadingText { get; set; }
        public double MTValue { get; set; }
        public string MTTrailingText { get; set; }
        public string ButtonText { get; set; }
        public Content NextContent { get; set; }
    }
}
