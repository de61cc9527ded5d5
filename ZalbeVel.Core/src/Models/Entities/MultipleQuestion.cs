/*
 * Groups several questions under one large title on a single content screen.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace ZalbeVel.Core.Models.Entities
{
    public class MultipleQuestion : Content
    {
        public MultipleQuestion()
        {
        }

        public string BigTitle { get; set; }
        public List<Question> Questions { get; set; }
    }
}
