/*
 * Drives the app's memo trees end to end through scripted taps, picks and typing. It asserts on
 * the rendered screen text and on what the phone reports in its output, such as opened PDFs. Each
 * test starts at Home through Run, which boots a fresh data folder with a saved postal code and
 * then replays the commands in order. Later commands therefore depend on the screens reached by
 * earlier ones. Theories append their own answers to a fixed command prefix, so one test covers
 * several branches of a tree.
 */
using System;
using Xunit;

namespace ZalbeVel.Tests
{
    /// <summary>Memo trees built in code: transport, medical devices, antibiotics, antihypertensives.</summary>
    public class MemoTreesTests : PhoneTest
    {
        [Theory]
        [InlineData("tap Non", "Véhicule personnel ou transport en commun", "Veuillez réaliser une demande d’accord préalable")]
        [InlineData("tap Oui,tap Oui", "Ambulance", "Absence de réponse pendant 15 jours vaut accord")]
        public void TransportRunsFromQuestionsToTheModeOfTransport(string answers, string mode, string complement)
        {
            // The prefix and the case's answers form one comma-separated script; for "tap Oui,tap
            // Oui" it splits into four commands: Transport, Oui, Oui, Oui.
            var phone = Run(("tap Transport,tap Oui," + answers).Split(','));
            var screen = phone.Screen();
            Assert.Contains("== TemplateResultMessagePage « Mémo Transport »", screen);
            Assert.Contains(mode, screen);
            Assert.Contains(complement, screen);
            // The PDF button is checked through the phone output, which names the memo's PDF file,
            // not through a new screen.
            phone.Do("tap Consulter le mémo PDF");
            Assert.Contains("opens the PDF", phone.Output);
            Assert.Contains("transports-prise-en-charge_assurance-maladie.pdf", phone.Output);
        }

        [Fact]
        public void TransportSituationListLeadsToTheResultAndItsInformation()
        {
            // This answer path passes through a situation list, the hospitalisé entry, before the
            // result, and then opens the result's information page.
            var phone = Run("tap Transport", "tap Non", "tap Non", "tap hospitalisé", "tap Oui", "tap Non", "tap Non",
                "tap Complément d'informations");
            var screen = phone.Screen();
            Assert.Contains("== TemplateInfoPage « Complément d'informations »", screen);
            Assert.Contains("L'état de santé de votre patient nécessite :", screen);
            // Back from the information page must land on the same result, and its menu button
            // must reach Home.
            phone.Do("back");
            Assert.Contains("== TemplateResultMessagePage « Mémo Transport »", phone.Screen());
            phone.Do("tap Retour au menu");
            Assert.Contains("== HomePage « Seldeza Mémo »", phone.Screen());
        }

        [Fact]
        public void DeviceListSearchesAndTheQuestionsLeadToACard()
        {
            // Typing fau into the search box keeps the wheelchair entry and hides the others, such
            // as the medical beds.
            var phone = Run("tap Dispositifs médicaux", "type Rechercher = fau");
            var screen = phone.Screen();
            Assert.Contains("Fauteuils roulants manuels", screen);
            Assert.DoesNotContain("Lits médicaux", screen);
            phone.Do("tap Fauteuils roulants manuels");
            phone.Do("tap Oui");
            phone.Do("tap Non #2");
            // After these answers Valider leads to a card page that counts two results.
            phone.Do("tap Valider");
            screen = phone.Screen();
            Assert.Contains("== TemplateResultCardPage « Fauteuils roulants manuels »", screen);
            Assert.Contains("2 résultats", screen);
            Assert.Contains("l’achat d’une poussette ou d’un fauteuil roulant à pousser", screen);
        }

        [Fact]
        public void ValidateStaysOffWhileTheAnswersLeadNowhere()
        {
            var phone = Run("tap Dispositifs médicaux", "tap Lits médicaux", "tap Oui", "tap Non #2");
            // With these answers no result exists, so Valider renders disabled, and tapping it
            // makes Do throw ArgumentException instead of navigating; one more answer enables it
            // and the bed prescription shows.
            Assert.Contains("[Valider] (disabled)", phone.Screen());
            Assert.Throws<ArgumentException>(() => phone.Do("tap Valider"));
            phone.Do("tap Oui #3");
            phone.Do("tap Valider");
            Assert.Contains("Je prescris la location d’un lit spécifique", phone.Screen());
        }

        [Fact]
        public void AQuestionScreenShownAgainByBackReactsToItsAnswers()
        {
            // Going back to the question screen and changing the first answer to Non must update
            // that screen in place: Oui becomes disabled and Valider reaches the result reserved
            // for diabetologists.
            var phone = Run("tap Dispositifs médicaux", "tap Freestyle Libre ®", "tap Oui", "tap Oui #2", "tap Valider", "back", "tap Non");
            Assert.Contains("[Oui] (disabled)", phone.Screen());
            phone.Do("tap Valider");
            Assert.Contains("réservée aux diabétologues", phone.Screen());
        }

        [Theory]
        [InlineData("pick Moins de 4 ans", "ne sont pas pris en charge")]
        [InlineData("pick De 4 à 18 ans,tap Oui,tap Oui #2", "2 lecteurs pour 4 ans")]
        public void FreestyleAgePickerLeadsToAResultWithoutPdf(string answers, string expected)
        {
            // A memo without PDF leaves PDFRessource null: the result's Initialize must still end.
            var errors = new System.IO.StringWriter();
            // Standard error is redirected to a writer so that an Initialize failed message from
            // the result page can be caught.
            var stderr = System.Console.Error;
            System.Console.SetError(errors);
            // Each age case picks from the age list and validates again, reaching a message result
            // that must show the menu button but no PDF button.
            var phone = Run(("tap Dispositifs médicaux,tap Freestyle Libre ®,tap Oui,tap Oui #2,tap Valider," + answers + ",tap Valider").Split(','));
            var screen = phone.Screen();
            Assert.Contains("== TemplateResultMessagePage « Freestyle Libre ® »", screen);
            Assert.Contains(expected, screen);
            Assert.DoesNotContain("[Consulter le mémo PDF]", screen);
            Assert.Contains("[Retour au menu]", screen);
            // The original writer is put back before reading what was captured.
            System.Console.SetError(stderr);
            Assert.DoesNotContain("Initialize failed", errors.ToString());
        }

        [Fact]
        public void AntibioticsRunFromInfectionAndAgeToMolecules()
        {
            // The path picks an age, answers Non, validates, then chooses the score and the test
            // result; the measure page shows the dosage and duration for that pair.
            var phone = Run("tap Médicaments", "tap Infections respiratoires hautes", "tap Angine aiguë",
                "pick 15 ans et plus", "tap Non", "tap Valider", "tap Mac Isaac ≥ 2", "tap TDR positif");
            var screen = phone.Screen();
            Assert.Contains("== TemplateResultMeasurePage « Angine aiguë »", screen);
            Assert.Contains("Angine aiguë Mac Isaac ≥ 2 & TDR positif", screen);
            Assert.Contains("Posologie : 2 g/j", screen);
            Assert.Contains("Durée : 6 jours", screen);
            // The phone's back button trims the breadcrumbs, so the other answer shows only its own.
            phone.Do("back");
            phone.Do("tap TDR négatif");
            screen = phone.Screen();
            Assert.Contains("Pas de traitement antibiotique", screen);
            // The title joins the chosen answers with &, so it shows only the score and the new
            // test result.
            Assert.Contains("Angine aiguë Mac Isaac ≥ 2 & TDR négatif", screen);
        }

        [Fact]
        public void RhinopharyngitisNeedsNoAntibioticAndTheArrowGoesBack()
        {
            // Rhinopharyngitis ends at a no-antibiotic result straight away; the white arrow goes
            // back one level, the cross returns Home, and back on Home closes the app.
            var phone = Run("tap Médicaments", "tap Infections respiratoires hautes", "tap Rhinopharyngite aiguë");
            Assert.Contains("Pas de traitement antibiotique", phone.Screen());
            phone.Do("tap ArrowWhite.png");
            Assert.Contains("== TemplateBtnListPage « Infections respiratoires hautes »", phone.Screen());
            phone.Do("tap CrossWhite.png");
            Assert.Contains("== HomePage « Seldeza Mémo »", phone.Screen());
            phone.Do("back");
            Assert.True(phone.Closed);
        }

        [Theory]
        [InlineData("Hypertension artérielle non compliquée", "Posologie : 5 mg/j")]
        [InlineData("Hypertension artérielle avec complication", "Avis spécialisé recommandé")]
        public void AntihypertensiveMemoRunsToItsResult(string situation, string expected)
        {
            // The blue information icon opens the blood-pressure measurement help; back returns to
            // the situation list, where each case picks its branch and then opens its PDF.
            var phone = Run("tap Médicaments", "tap Antihypertenseurs", "tap InformationBlue.png");
            Assert.Contains("Mesure de la pression artérielle :", phone.Screen());
            phone.Do("back");
            phone.Do($"tap {situation}");
            Assert.Contains(expected, phone.Screen());
            phone.Do("tap Consulter le mémo PDF");
            Assert.Contains("antihypertenseurs.pdf", phone.Output);
        }
    }
}
