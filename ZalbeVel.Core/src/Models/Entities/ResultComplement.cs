/*
 * A titled description paired with a code; ResultSideBySide holds one as CodeInscrire.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class ResultComplement : Entity
    {
        public ResultComplement()
        {

        }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
    }
}
