/*
 * Yes/no question with its own button labels, each answer leading to its own next content. It also
 * carries information, complementary question lines, a second title with its subtitle, and a
 * complement text.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace ZalbeVel.Core.Models.Entities
{
    public class YesNoQuestion : Question
    {
        public YesNoQuestion()
        {
        }

        public string YesText { get; set; }
        public string NoText { get; set; }
        public Content NextYesContent { get; set; }
        public Content NextNoContent { get; set; }
        public Information Information { get; set; }
        public List<string> QuestionComplements { get; set; }
        public string Title2 { get; set; }
        public string UnderTitle2 { get; set; }
        public string ComplementText { get; set; }
    }
}
