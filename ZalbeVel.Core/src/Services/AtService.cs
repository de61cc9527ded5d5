using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.Services
{
    /// <summary>
    /// Builds the sick-leave (AT) memos in code. Each memo asks for the patient's kind of work and
    /// ends on the reference duration of the leave for that work; each has a unique Name, which
    /// the favourites keep.
    /// </summary>
    public static class AtService
    {
        private const string WorkTitle = "Type de poste de votre patient :";
        private const string DurationTitle = "Durée de référence de l'arrêt de travail :";
        private const string DurationComplement = "Durée indicative, à adapter à la situation de votre patient";

        public static List<Memo> GetAtMemos()
        {
            return new List<Memo>()
            {
                GetAtMemo("Lombalgie commune", "lombalgie", "3 jours", "10 jours", "35 jours"),
                GetAtMemo("Entorse de la cheville", "entorse", "Pas d'arrêt", "7 jours", "21 jours"),
                GetAtMemo("Syndrome du canal carpien", "canal_carpien", "7 jours", "14 jours", "42 jours"),
                GetAtMemo("Dépression", "depression", "14 jours", "28 jours", "56 jours")
            };
        }

        /// <summary>
        /// One memo: the kind of work (sedentary, light or heavy physical effort) leads to the
        /// reference duration of that work.
        /// </summary>
        private static Memo GetAtMemo(string name, string pdfName, string sedentary, string light, string heavy)
        {
            var choices = new List<Choice>()
            {
                GetWorkChoice("Travail sédentaire", sedentary),
                GetWorkChoice("Travail physique léger", light),
                GetWorkChoice("Travail physique lourd", heavy)
            };

            return new Memo()
            {
                Name = name,
                ShortName = name,
                Content = new MultipleChoice() { Title = WorkTitle, Choices = choices },
                PdfFileSource = new Ressource() { Title = "Arrêt de travail (" + name + ")", Link = "at_" + pdfName + ".pdf" }
            };
        }

        private static Choice GetWorkChoice(string work, string duration)
        {
            return new Choice()
            {
                Description = work,
                ChoiceContent = new ResultMessage()
                {
                    Title = DurationTitle,
                    Message = new Message() { Image = "IconGreenCheck", Description = duration },
                    Complement = DurationComplement
                }
            };
        }
    }
}
