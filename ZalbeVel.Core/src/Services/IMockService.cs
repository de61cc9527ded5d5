/*
 * Supplies ready-made content: ten getters each return a Category for one topic, and one more
 * returns a different type.
 */
using ZalbeVel.Core.Models.Entities;

namespace ZalbeVel.Core.Services
{
    public interface IMockService
    {
        Category GetTransportCategory();

        Category GetLPPCategory();

        Category GetMedicamentsCategory();

        Category GetATCategory();

        Category GetIMCategory();

        Category GetCNOCategory();

        Category GetCotationCategory();

        Category GetAssistCategory();

        Category GetLombalgieCategory();

        Category GetParcoursCategory();

        /// <summary>
        /// The only member here that returns a MultipleChoice instead of a Category.
        /// </summary>
        MultipleChoice GetEligObj();
    }
}
