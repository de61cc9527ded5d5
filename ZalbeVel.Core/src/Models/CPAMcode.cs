/*
 * Holds one postal code with its department and insurance organism; Libelle and ToString both give
 * the label "NumDepartement - OrganismeCPAM", for example "75 - Paris".
 */
namespace ZalbeVel.Core.Models
{
    public class CPAMcode
    {
        public string NumDepartement { get; set; }
        public string CodePostal { get; set; }
        public string OrganismeCPAM { get; set; }
        public string Libelle { get { return ToString(); } }

        public override string ToString()
        {
            return NumDepartement + " - " + OrganismeCPAM;
        }
    }
}
