using System;
using Xunit;
using ZalbeVel.Core.Services.Assistants;

namespace ZalbeVel.Tests
{
    public class AssistantsTests : PhoneTest
    {
        /// <summary>
        /// Brings a phone to the eligibility result. Oui opens the department check
        /// (TemplateValidateDeptPage), and Valider accepts the organism preselected from the zip
        /// code, so the result depends on both arguments. The calculator tests start from here.
        /// </summary>
        private static Phone.Phone AtEligibleResult(string zipCode, string specialty)
        {
            var phone = BootAtHome(zipCode);
            phone.Do("tap Assistants médicaux");
            phone.Do("tap Eligibilité et objectifs");
            phone.Do("tap " + specialty);
            phone.Do("tap Oui");
            phone.Do("tap Valider");
            return phone;
        }

        [Fact]
        public void AidAmountsShowTheOptionAndContinueToTheSpecialties()
        {
            // Mi temps is the working-time option. The side-by-side result shows its amount and
            // code, and Vérifier l'éligibilité leads into the same specialty list that Eligibilité
            // et objectifs opens.
            var phone = BootAtHome();
            phone.Do("tap Assistants médicaux");
            phone.Do("tap Montants des aides");
            phone.Do("tap Mi temps");
            var screen = phone.Screen();
            Assert.Contains("== TemplateResultSideBySidePage « Montants des aides »", screen);
            Assert.Contains("18 000 €", screen);
            Assert.Contains("AMX 1", screen);

            phone.Do("tap Conditions de versement");
            Assert.Contains("Texte d'exemple sur le versement", phone.Screen());
            // back leaves the payment conditions page so that the next tap finds the button on the
            // amounts page.
            phone.Do("back");
            phone.Do("tap Vérifier l'éligibilité");
            screen = phone.Screen();
            Assert.Contains("== TemplateListPage", screen);
            Assert.Contains("Quelle est votre spécialité ?", screen);
            Assert.Contains("Pédiatrie", screen);
        }

        [Fact]
        public void SpecialtySearchKeepsTheMatchingRows()
        {
            var phone = BootAtHome();
            phone.Do("tap Assistants médicaux");
            phone.Do("tap Eligibilité et objectifs");
            // The lowercase "pédi" still keeps Pédiatrie, so the filter does not depend on case,
            // and the non-matching rows leave the screen.
            phone.Do("type Rechercher = pédi");
            var screen = phone.Screen();
            Assert.Contains("Pédiatrie", screen);
            Assert.DoesNotContain("Médecine générale", screen);
        }

        [Fact]
        public void DepartmentCheckPreselectsTheSavedOrganism()
        {
            // Zip code 20000 preselects 2A, the Corse-du-Sud organism, and not an organism read
            // from the code's first two digits.
            var phone = BootAtHome("20000");
            phone.Do("tap Assistants médicaux");
            phone.Do("tap Eligibilité et objectifs");
            phone.Do("tap Médecine générale");
            phone.Do("tap Oui");
            var screen = phone.Screen();
            Assert.Contains("== TemplateValidateDeptPage", screen);
            Assert.Contains("lieu d'exercice principal", screen);
            Assert.Contains("{Organisme: 2A - CPAM de Corse-du-Sud}", screen);
        }

        [Theory]
        [InlineData(false, "75000", "Pédiatrie", true)]
        [InlineData(false, "75000", "Médecine générale", false)]
        [InlineData(false, "20000", "Médecine générale", true)]
        // From the aid amounts the fourth breadcrumb is the working time, not the specialty.
        [InlineData(true, "75000", "Pédiatrie", true)]
        public void EligibilityFollowsTheTensionOfTheDepartment(bool fromAmounts, string zipCode, string specialty, bool tension)
        {
            var phone = BootAtHome(zipCode);
            phone.Do("tap Assistants médicaux");
            // From the amounts, the working time is chosen before the specialty list, which adds
            // one more breadcrumb ahead of the specialty.
            if (fromAmounts)
            {
                phone.Do("tap Montants des aides");
                phone.Do("tap Tiers temps");
                phone.Do("tap Vérifier l'éligibilité");
            }
            else
            {
                phone.Do("tap Eligibilité et objectifs");
            }
            phone.Do("tap " + specialty);
            phone.Do("tap Oui");
            phone.Do("tap Valider");
            var screen = phone.Screen();
            Assert.Contains("== TemplateResultMessagePage", screen);
            Assert.Contains(tension ? "Vous êtes éligible à l'aide" : "Vous êtes éligible sous conditions", screen);
        }

        [Fact]
        public void OtherOrganismPickedIsChecked()
        {
            var phone = BootAtHome("75000");
            phone.Do("tap Assistants médicaux");
            phone.Do("tap Eligibilité et objectifs");
            phone.Do("tap Médecine générale");
            phone.Do("tap Oui");
            // Under 75000, Médecine générale alone would give "sous conditions". The unconditional
            // result shows that the eligibility check uses the organism picked here (59) and not
            // the preselected one.
            phone.Do("pick Organisme = 59 - CPAM du Nord");
            phone.Do("tap Valider");
            Assert.Contains("Vous êtes éligible à l'aide", phone.Screen());
        }

        [Fact]
        public void CalculatorGivesTheObjectivesAndRefusesDecimals()
        {
            var phone = AtEligibleResult("75000", "Médecine générale");
            phone.Do("tap Objectifs");
            Assert.Contains("== CalculatriceAMPage « Aides et objectifs »", phone.Screen());
            phone.Do("pick Mi temps");
            phone.Do("type file active = 1300");
            // The MT field takes whole numbers only. "12,5" leaves the empty field empty, and
            // "90.5" keeps the 900 already typed, so a rejected entry keeps the previous value.
            phone.Do("type médecin traitant = 12,5");
            Assert.Contains("<Nombre de patients médecin traitant *: >", phone.Screen());
            phone.Do("type médecin traitant = 900");
            phone.Do("type médecin traitant = 90.5");
            Assert.Contains("<Nombre de patients médecin traitant *: 900>", phone.Screen());

            phone.Do("tap Calculer");
            var screen = phone.Screen();
            Assert.Contains("== CalculOutputAMPage", screen);
            // 156 is 12 % of the 1300 active patients and 108 is 12 % of the 900 MT patients, the
            // same figures as the first row of the theory below.
            Assert.Contains("Objectif de 156 patients supplémentaires en file active", screen);
            Assert.Contains("Objectif de 108 patients supplémentaires médecin traitant", screen);
            Assert.Contains("18 000 €", screen);
            phone.Do("tap Terminer");
            Assert.Contains("Fin du mémo", phone.Screen());
        }

        [Fact]
        public void CalculatorBelowTheThresholdShowsTheErrorContent()
        {
            var phone = AtEligibleResult("75000", "Pédiatrie");
            phone.Do("tap Objectifs");
            // Pédiatrie shows no MT field, which matches the MT objective of 0 that the theory
            // gives it.
            Assert.DoesNotContain("médecin traitant", phone.Screen());
            phone.Do("pick Tiers temps");
            phone.Do("type file active = 500");
            phone.Do("tap Calculer");
            // 500 active patients at Tiers temps is below the band; the 999 row of the theory gets
            // the 99999 marker for the same pair.
            Assert.Contains("Patientèle inférieure au seuil", phone.Screen());
        }

        [Theory]
        [InlineData("Pédiatrie", "75", true)]
        [InlineData("Pédiatrie", " 75 ", true)]
        [InlineData("Médecine générale", "75", false)]
        [InlineData("médecine générale", "2A", false)]
        [InlineData("Cardiologie", "01", false)]
        public void IsInTensionMatchesTheSpecialtyExactlyAndTheTrimmedDepartment(string specialty, string dept, bool expected)
        {
            Assert.Equal(expected, new AMService().IsInTension(specialty, dept));
        }

        [Theory]
        [InlineData("Médecine générale", "Mi temps", 1300, 900, 156, 108)]
        // The lower MT percentage also caps the FA objective.
        [InlineData("Médecine générale", "Mi temps", 1300, 1400, 78, 84)]
        // A lower FA percentage leaves the MT objective on its own percentage.
        [InlineData("Médecine générale", "Mi temps", 2000, 700, 120, 105)]
        // MT under its first threshold: not eligible at all.
        [InlineData("Médecine générale", "Tiers temps", 2500, 100, 99999, 99999)]
        // No MT percentiles: the MT objective is 0.
        [InlineData("Pédiatrie", "Temps complet", 1500, 0, 240, 0)]
        // At or above P95 the P95 percentage applies.
        [InlineData("Pédiatrie", "Tiers temps", 3000, 0, 60, 0)]
        [InlineData("Pédiatrie", "Tiers temps", 999, 0, 99999, 99999)]
        [InlineData("Pédiatrie", "Quart temps", 1500, 0, 99999, 99999)]
        public void CalculateObjectifsUsesThePercentileBands(string specialty, string option, int fa, int mt, double expectedFa, double expectedMt)
        {
            // Tuple.Create gives a value-compared pair, so Assert.Equal checks both objectives at
            // once. 99999 in both is the not-eligible result. In the first row, 12 % gives 156 and
            // 108. In the second, 1400 MT patients lower the rate to 6 %, which caps FA at 78 (6 %
            // of 1300) and MT at 84. In the third, FA 2000 gets 6 % (120) while MT 700 keeps its
            // own 15 % (105).
            Assert.Equal(Tuple.Create(expectedFa, expectedMt), new AMService().CalculateObjectifs(specialty, option, fa, mt));
        }
    }
}
