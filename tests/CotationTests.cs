/*
 * Follows the billing-code help: a YesNoRefreshPage of yes/no questions, then a list of acts, then
 * the codes and their total on a side-by-side result. Besides the drawn screen, the tests read the
 * page's YesNoRefreshViewModel. From it they check which questions are enabled or answered and
 * when Validate turns on, rules the screen alone does not show.
 */
using System;
using Xunit;
using ZalbeVel.Core.ViewModels.Template;

namespace ZalbeVel.Tests
{
    /// <summary>Billing-code help from the bottom bar (J24) and the yes/no refresh rules it rests on.</summary>
    public class CotationTests : PhoneTest
    {
        /// <summary>
        /// Casts the top page's binding context, so call it only while the YesNoRefreshPage is on
        /// top; on any other page the cast throws.
        /// </summary>
        private static YesNoRefreshViewModel Questions(Phone.Phone phone) => (YesNoRefreshViewModel)phone.CurrentPage.BindingContext;

        [Fact]
        public void AnActLeadsToItsCodesAndTotal()
        {
            var phone = BootAtHome();
            phone.Do("tap Cotation");
            // At the office: not under 6 (unlocks the next question), not on a Sunday.
            phone.Do("tap Non #2");
            phone.Do("tap Non #3");
            phone.Do("tap Valider");
            phone.Do("tap Consultation longue");
            var screen = phone.Screen();
            Assert.Contains("== TemplateResultSideBySidePage", screen);
            // Removing "\r" lets one "\n"-joined expectation match whatever line ending Screen
            // uses.
            Assert.Contains("Consultation longue au cabinet\n  46 €\n  Total\n  46 €", screen.Replace("\r", ""));
            Assert.Contains("Code à inscrire sur la feuille de soins :\n  C2", screen.Replace("\r", ""));
            phone.Do("tap Règles de cumul");
            Assert.Contains("== TemplateInfoPage « Règles de cumul »", phone.Screen());
        }

        [Fact]
        public void TheFirstAnswerSwapsTheSubQuestionsAndStartsThemUnanswered()
        {
            var phone = BootAtHome();
            phone.Do("tap Cotation");
            Assert.Contains("Le patient a-t-il moins de 6 ans ?", phone.Screen());
            Assert.True(Questions(phone).FirstQuestion.IsEnabled);
            phone.Do("tap Non #2");
            Assert.True(Questions(phone).Questions[1].IsEnabled);
            // Answering the first question yes swaps in another set of sub-questions and removes
            // the under-6 question from the screen.
            phone.Do("tap Oui");
            Assert.Contains("La visite est-elle justifiée par l'état du patient ?", phone.Screen());
            Assert.DoesNotContain("Le patient a-t-il moins de 6 ans ?", phone.Screen());
            phone.Do("tap Non");
            var questions = Questions(phone).Questions;
            // After the swap, the first new sub-question is enabled and holds no answer even
            // though Non was just tapped, and the next one stays disabled.
            Assert.True(questions[0].IsEnabled && !questions[0].IsNoSelected);
            Assert.False(questions[1].IsEnabled);
        }

        [Fact]
        public void ValidateWaitsForAnAnswerThatLeadsSomewhere()
        {
            var phone = BootAtHome();
            phone.Do("tap Cotation");
            Assert.Contains("[Valider] (disabled)", phone.Screen());
            phone.Do("tap Non #2");
            // Non to the under-6 question only unlocks the next question and leads nowhere, so
            // Valider stays disabled and the tap on it throws ArgumentException.
            Assert.Throws<ArgumentException>(() => phone.Do("tap Valider"));
            Assert.Contains("== YesNoRefreshPage", phone.Screen());
            Assert.False(Questions(phone).IsValidateEnabled);
            phone.Do("tap Oui #2");
            Assert.True(Questions(phone).IsValidateEnabled);
            // A later answer with content closes the questions after it: Validate goes on from it.
            phone.Do("tap Valider");
            phone.Do("tap Consultation simple");
            Assert.Contains("C1 + ME", phone.Screen());
        }

        [Fact]
        public void BackFromTheCodesKeepsTheTitleAndBackOnTheQuestionsGoesHome()
        {
            var phone = BootAtHome();
            phone.Do("tap Cotation");
            phone.Do("tap Oui");
            phone.Do("tap Non #2");
            phone.Do("tap Valider");
            phone.Do("tap Visite simple");
            // back from the codes, then the same act again: the result title must still read
            // Cotation.
            phone.Do("back");
            phone.Do("tap Visite simple");
            Assert.Contains("== TemplateResultSideBySidePage « Cotation »", phone.Screen());
            phone.Do("back");
            phone.Do("back");
            // Three backs go from the codes to the act list, then to the questions, then Home.
            phone.Do("back");
            Assert.Contains("== HomePage", phone.Screen());
        }
    }
}
