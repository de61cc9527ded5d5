/*
 * Result subtype with no fields of its own.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class ResultMeasure : Result
    {
        public ResultMeasure()
        {

        }
    }
}
