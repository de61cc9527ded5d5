/*
 * Result that also carries a Message and two complement texts.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Models.Entities
{
    public class ResultMessage : Result
    {
        public Message Message { get; set; }
        public string Complement { get; set; }
        public string Complement2 { get; set; }
    }
}
