/*
 * Runs several memo trees from Home on the console phone. It covers radiography verdicts with CCAM
 * codes, lower-limb MRI with collapsible intention headers, undernutrition through the oral
 * supplement (CNO) check list, the weight-loss estimate and the metformin carousel. Most tests
 * chain commands through Run and match the drawn screen. A few look inside the page: at the static
 * ItemCollapseViewModel.OnItemChanged handlers, and at the result label's colour. Cno holds the
 * two commands that open the supplement tree, and several tests append their own steps to it.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xunit;
using ZalbeVel.Core.ViewModels.Items;

namespace ZalbeVel.Tests
{
    /// <summary>Radiography, lower-limb MRI, undernutrition, weight loss and metformin, run from Home.</summary>
    public class MemoTreesPart2Tests : PhoneTest
    {
        /// <summary>
        /// Tests concat their steps onto this prefix and call ToArray to pass the whole list to
        /// Run.
        /// </summary>
        private static readonly string[] Cno = { "tap Compléments nutritionnels oraux", "tap Commencer" };

        [Fact]
        public void RadiographyOfTheSkullWithAPrimaryTumourGivesBothCcamCodes()
        {
            // Ticking the primary tumour indication and validating gives a result card with both
            // codes.
            var phone = Run("tap Imagerie", "tap Radiographie", "tap Crâne", "tap tumeurs osseuses primitives du crâne", "tap Valider");
            var screen = phone.Screen();
            Assert.Contains("TemplateResultCardPage", screen);
            Assert.Contains("LAQK003", screen);
            Assert.Contains("LAQK005", screen);
        }

        [Fact]
        public void LowerLimbMriOpensTheFirstIntentionAndTogglesEachHeader()
        {
            // Coxarthrose opens with the first intention shown and the second hidden.
            var phone = Run("tap Imagerie", "tap IRM des membres inférieurs", "tap de la hanche", "tap Coxarthrose");
            Assert.Contains("Bilan radiologique standard", phone.Screen());
            Assert.DoesNotContain("Examen supplémentaire non-indiqué", phone.Screen());

            phone.Do("tap 2ème intention");
            // Tapping 2ème opens its section and tapping 1ère closes the first, so each header
            // toggles only its own section.
            phone.Do("tap 1ère intention");
            Assert.Contains("Examen supplémentaire non-indiqué", phone.Screen());
            Assert.DoesNotContain("Bilan radiologique standard", phone.Screen());

            phone.Do("tap Retour au menu");
            Assert.Contains("== HomePage", phone.Screen());
        }

        [Fact]
        public void UndernutritionRunsFromTheCheckListThroughTheSliderToItsAdvice()
        {
            // A slider at 30, under the 50 limit tested below, leads to the enteral nutrition
            // advice.
            var phone = Run(Cno.Concat(new[] { "tap IMC", "tap Valider", "tap Oui", "slide 30", "tap Valider" }).ToArray());
            Assert.Contains("Avis spécialiste en vue d'une nutrition entérale", phone.Screen());
        }

        [Fact]
        public void SevereCheckAsksForTheSevereWeightLossAndYesGivesTheSevereAdvice()
        {
            var phone = Run(Cno.Concat(new[] { "tap perte de poids ≥ 5%", "tap Valider" }).ToArray());
            Assert.Contains("La perte de poids de votre patient est-elle supérieure ou égale à 10% en 1 mois ou à 15% en 6 mois ?", phone.Screen());
            phone.Do("tap Oui");
            // After Oui, the slider at 70 is above the limit, so Valider reaches the severe
            // collapse.
            phone.Do("slide 70");
            phone.Do("tap Valider");
            Assert.Contains("== TemplateCollapsePage « Dénutrition sévère »", phone.Screen());
        }

        [Fact]
        public void WeightLossEstimateIsReachedFromTheCnoCheckList()
        {
            var phone = Run(Cno.Concat(new[] { "tap Estimation de la perte de poids", "type Poids habituel = 80", "type Poids actuel = 76", "tap Calculer" }).ToArray());
            // (80 − 76) / 80 = 0.05, shown as 5 %.
            Assert.Contains("Perte de poids : 5 %", phone.Screen());
        }

        [Fact]
        public void MetforminCarouselLeadsToEachPageAndThePagesToEachOther()
        {
            // Two swipes reach the third card, whose En savoir plus opens StopMetforminePage.
            var phone = Run("tap Médicaments", "tap Prescription de metformine", "tap Commencer", "swipe", "swipe", "tap En savoir plus");
            Assert.Contains("StopMetforminePage", phone.Screen());

            phone.Do("tap Dose journalière maximale de metformine");
            // The clearance band between 30 and 44 ml/min sets the 1000 mg maximum.
            phone.Do("tap entre 30 et 44 ml/min");
            Assert.Contains("Dose journalière maximale de 1000 mg", phone.Screen());

            phone.Do("tap Améliorer la tolérance et l'observance");
            Assert.Contains("ToleranceMetforminePage", phone.Screen());
        }

        [Fact]
        public void OnlyTheCollapsePageOnTopHandlesItsSectionToggles()
        {
            var phone = Run("tap Médicaments", "tap Prescription de metformine", "tap Commencer", "swipe", "swipe", "tap En savoir plus");
            var stop = phone.CurrentPage.BindingContext;
            // Two taps on prefixes of the same text: the first moves from the stop page to the
            // tolerance page, and the second opens a section there.
            phone.Do("tap Améliorer la tolérance et");
            phone.Do("tap Améliorer la tolérance");
            Assert.Contains("Pour prévenir ou limiter les troubles digestifs", phone.Screen());
            // The stop page's view model, still under the tolerance page on the stack, must no
            // longer be among the handlers of the static event.
            Assert.DoesNotContain(ItemCollapseViewModel.OnItemChanged.GetInvocationList(), d => d.Target == stop);

            phone = Run("tap Imagerie", "tap IRM des membres inférieurs", "tap de la hanche", "tap Coxarthrose");
            var collapse = phone.CurrentPage.BindingContext;
            phone.Do("back");
            // Removing an event's last handler leaves it null, hence "?." and the empty array.
            // Back from the MRI collapse must unsubscribe its view model.
            Assert.DoesNotContain(ItemCollapseViewModel.OnItemChanged?.GetInvocationList() ?? new Delegate[0], d => d.Target == collapse);
        }

        [Fact]
        public void BackFromTheMetforminCarouselTakesItsLevelOffTheBreadcrumbs()
        {
            // Two backs leave the metformin carousel. The angina title and the crumbs "Mac Isaac ≥
            // 2 & TDR positif" show that no metformin level stays in the breadcrumbs.
            var phone = Run("tap Médicaments", "tap Prescription de metformine", "tap Commencer", "back", "back",
                "tap Infections respiratoires hautes", "tap Angine aiguë", "tap Non", "tap Valider", "tap Mac Isaac ≥ 2", "tap TDR positif");
            Assert.Contains("== TemplateResultMeasurePage « Angine aiguë »", phone.Screen());
            Assert.Contains("Angine aiguë Mac Isaac ≥ 2 & TDR positif", phone.Screen());
        }

        [Theory]
        [InlineData("Crâne", null, "TemplateResultMessagePage", "ne semble pas présenter d'indication pour une radiographie du crâne")]
        [InlineData("Crâne", "myélome", "TemplateResultMessagePage", "LAQK003")]
        [InlineData("Massif facial", "traumatisme orbitaire", "TemplateResultMessagePage", "radiographie du massif facial selon 1 ou 2 incidences")]
        [InlineData("Thorax", null, "TemplateResultCardPage", "ZBQK002")]
        public void RadiographyVerdictFollowsTheTickedIndications(string topography, string tick, string page, string text)
        {
            var phone = Run("tap Imagerie", "tap Radiographie", "tap " + topography);
            // A null tick taps the "none" answer, which needs no Valider. Thorax asks nothing and
            // shows its card at once.
            if (topography != "Thorax")
                phone.Do(tick == null ? "tap Mon patient n'est concerné par aucune" : "tap " + tick);
            if (tick != null)
                phone.Do("tap Valider");
            Assert.Contains(page, phone.Screen());
            Assert.Contains(text, phone.Screen());
        }

        [Fact]
        public void UndernutritionWithNothingTickedShowsNoSign()
        {
            var phone = Run(Cno.Concat(new[] { "tap Mon patient n'est concerné par aucune" }).ToArray());
            Assert.Contains("ne présente pas de signes de dénutrition", phone.Screen());
        }

        [Fact]
        public void UndernutritionMergesTheTickedQuestionsWithAlbuminLastAndOnce()
        {
            // Albumin is ticked before IMC, yet its line comes after the IMC line, and only once.
            var phone = Run(Cno.Concat(new[] { "tap albuminémie < 35 g/L", "tap IMC", "tap Valider" }).ToArray());
            var lines = phone.Screen().Split('\n').Select(l => l.Trim()).ToList();
            var bmi = lines.FindIndex(l => l.StartsWith("L’IMC"));
            var albumin = lines.FindIndex(l => l.StartsWith("L’albuminémie"));
            Assert.True(bmi >= 0 && albumin > bmi);
            Assert.Single(lines, l => l.StartsWith("L’albuminémie"));
        }

        /// <summary>
        /// 50 is the limit: 49 goes to the advice message and 50 to the collapse.
        /// </summary>
        [Theory]
        [InlineData("49", "TemplateResultMessagePage")]
        [InlineData("50", "TemplateCollapsePage")]
        public void SliderSendsBelowTheLimitToTheAdviceAndFromItToTheCollapse(string value, string page)
        {
            var phone = Run(Cno.Concat(new[] { "tap IMC", "tap Valider", "tap Oui", "slide " + value, "tap Valider" }).ToArray());
            Assert.Contains(page, phone.Screen());
        }

        [Fact]
        public void BackFromTheCollapseAndTheSliderTrimsTheCnoTitles()
        {
            // Two backs return through the collapse and the slider to the yes/no question. Non
            // must then title its page with the food-intake step alone, showing the CNO crumbs
            // added on the way were taken off.
            var phone = Run(Cno.Concat(new[] { "tap IMC", "tap Valider", "tap Oui", "tap Valider", "back", "back", "tap Non" }).ToArray());
            Assert.Contains("« Evaluation des apports alimentaires »", phone.Screen());
        }

        /// <summary>
        /// (80 − 77) / 80 = 3.75 shows as 3.8, and (70 − 66.5) / 70 = 5.0, which is red, so 5 %
        /// itself is red. A gain from 70 to 75 reads 0 %, and (80 − 72.5) / 80 = 9.375 shows as
        /// 9.4.
        /// </summary>
        [Theory]
        [InlineData("80", "77", "Perte de poids : 3.8 %", false)]
        [InlineData("70", "66,5", "Perte de poids : 5.0 %", true)]
        [InlineData("70", "75", "Perte de poids : 0 %", false)]
        [InlineData("80", "72.5", "Perte de poids : 9.4 %", true)]
        public void WeightLossIsRedFromFivePercent(string usual, string current, string text, bool red)
        {
            var phone = Run(Cno.Concat(new[] { "tap Estimation de la perte de poids", "type Poids habituel = " + usual, "type Poids actuel = " + current, "tap Calculer" }).ToArray());
            Assert.Contains(text, phone.Screen());
            // Single fails unless exactly one label starts with "Perte"; red means RGB 220, 0, 0.
            var result = ((ContentPage)phone.CurrentPage).Content.Descendants().OfType<Label>().Single(l => l.Text?.StartsWith("Perte") == true);
            Assert.Equal(red, result.TextColor == Color.FromRgb(220, 0, 0));
        }

        [Fact]
        public void WeightWithACommaOnAPointDecimalPhoneReadsAsADecimal()
        {
            var phone = Run(Cno.Concat(new[] { "tap Estimation de la perte de poids" }).ToArray());
            // The culture switches to a point-decimal one after the page is open. "66,5" must
            // still give 5.0 %, not the loss that 665 would give.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            phone.Do("type Poids habituel = 70");
            phone.Do("type Poids actuel = 66,5");
            phone.Do("tap Calculer");
            Assert.Contains("Perte de poids : 5.0 %", phone.Screen());
        }

        [Theory]
        [InlineData("80", null)]
        [InlineData("80", "0")]
        [InlineData("8-0", "70")]
        public void WeightEstimateStaysOffUntilBothWeightsAreValid(string usual, string current)
        {
            var phone = Run(Cno.Concat(new[] { "tap Estimation de la perte de poids", "type Poids habituel = " + usual }).ToArray());
            if (current != null)
                phone.Do("type Poids actuel = " + current);
            // Calculer stays off while the current weight is missing or 0 or the usual weight does
            // not parse ("8-0"), and a tap on it throws ArgumentException.
            Assert.Contains("[Calculer] (disabled)", phone.Screen());
            Assert.Throws<ArgumentException>(() => phone.Do("tap Calculer"));
        }
    }
}
