/*
 * Result subtype that adds one ResultComplement, named CodeInscrire.
 */
using ZalbeVel.Core.Models;
namespace ZalbeVel.Core.Models.Entities.Results
{
    public class ResultSideBySide : Result
    {
        public ResultComplement CodeInscrire { get; set; }
    }
}
