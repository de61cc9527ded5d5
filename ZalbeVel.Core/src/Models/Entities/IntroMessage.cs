/*
 * Introductory screen with up to five title lines, the inherited Title plus Titre2 to Titre5, and
 * the content that follows it.
 */
namespace ZalbeVel.Core.Models.Entities
{
    public class IntroMessage : Content
    {
        public string Titre2 { set; get; }
        public string Titre3 { set; get; }
        public string Titre4 { set; get; }
        public string Titre5 { set; get; }

        public Content NextContent { set; get; }
    }
}
