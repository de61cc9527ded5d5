/*
 * A question answered through a picker, leading on to PickerNextContent.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class PickerQuestion : Question
    {
        public PickerQuestion()
        {
        }

        public Content PickerNextContent { get; set; }
    }
}
