/*
 * Runs the low back pain and care pathway trees from Home, giving Run a list of phone commands and
 * matching page types and titles in Screen(). The duration answer picks the title (Aigüe, subaigüe
 * or chronique), and ContextService stores it as a breadcrumb. One theory checks that mapping on
 * ContextService alone. The other tests cover check lists, collapse groups, information icons, end
 * messages and how back trims the breadcrumbs that titles are built from.
 */
using System;
using System.Linq;
using Xunit;
using ZalbeVel.Core.Services.Context;

namespace ZalbeVel.Tests
{
    /// <summary>Low back pain (J19) and care pathways (J20), from Home.</summary>
    public class LombalgieParcoursTests : PhoneTest
    {
        [Fact]
        public void AcuteLowBackPainWithoutWarningSignEndsOnTheAdvice()
        {
            // Moins d'un mois is stored as the acute condition, which becomes the intro page's
            // title.
            var phone = Run("tap Lombalgie commune", "tap Commencer", "tap Moins d'un mois");
            Assert.Contains("== TemplateIntroMessagePage « Lombalgie Aigüe »", phone.Screen());
            Assert.Contains("Douleur présente depuis moins d'un mois.", phone.Screen());
            phone.Do("tap Suivant");
            Assert.Contains("Votre patient présente-t-il un des signes d'alerte suivants ?", phone.Screen());
            // With no warning sign ticked, the check list goes straight to the acute advice in a
            // collapse page.
            phone.Do("tap Aucun de ces éléments");
            Assert.Contains("== TemplateCollapsePage « Lombalgie Aigüe »", phone.Screen());
            Assert.Contains("Maintenir les activités quotidiennes.", phone.Screen());
        }

        [Fact]
        public void ChronicLowBackPainShowsTheCollapseThenItsAdvice()
        {
            var phone = Run("tap Lombalgie commune", "tap Commencer", "tap Depuis plus de trois mois");
            Assert.Contains("== TemplateCollapsePage « Lombalgie chronique »", phone.Screen());
            // A group without rows takes no tap.
            Assert.Throws<ArgumentException>(() => phone.Do("tap Examens"));
            phone.Do("tap Conseils au patient");
            Assert.Contains("== TemplateMessagePage « Lombalgie chronique »", phone.Screen());
            Assert.Contains("Restez actif", phone.Screen());
        }

        [Fact]
        public void EndMessageWithoutButtonTextDrawsNoButton()
        {
            // The severe form's end message has no button text, so no empty "[]" button is drawn.
            var phone = Run("tap Parcours de soins", "tap Syndrome du canal carpien", "tap Commencer", "tap Référentiel", "tap Forme sévère");
            Assert.Contains("== TemplateMessagePage", phone.Screen());
            Assert.DoesNotContain("[]", phone.Screen());
        }

        [Fact]
        public void CarePathwayRunsThroughItsInformationAndItsReferential()
        {
            var phone = Run("tap Parcours de soins", "tap Syndrome du canal carpien", "tap Commencer", "tap Informations");
            Assert.Contains("== TemplateMessageListPage « Syndrome du canal carpien »", phone.Screen());
            phone.Do("tap Diagnostic clinique");
            Assert.Contains("== TemplateInfoPage « Diagnostic clinique »", phone.Screen());
            phone.Do("back");
            // back closes the info page; Suivant then leads to the follow-up, and two backs return
            // to the choices where Référentiel is.
            phone.Do("tap Suivant");
            Assert.Contains("Consultation à 3 mois", phone.Screen());
            phone.Do("back");
            phone.Do("back");
            phone.Do("tap Référentiel");
            phone.Do("tap Forme sévère");
            Assert.Contains("Adressez votre patient à un chirurgien.", phone.Screen());
        }

        [Theory]
        [InlineData("Moins d'un mois", "Lombalgie Aigüe")]
        [InlineData("ENTRE UN ET TROIS MOIS", "Lombalgie subaigüe")]
        [InlineData("Depuis plus de trois mois", "Lombalgie chronique")]
        [InlineData("Moins de trois mois", "Moins de trois mois")]
        public void DurationAnswersAreStoredAsTheirConditionName(string answer, string stored)
        {
            var context = new ContextService();
            context.AddLevelBreadCrumbs(answer);
            // Single also checks that one answer adds exactly one breadcrumb.
            Assert.Equal(stored, context.BreadCrumbs.Single());
        }

        [Fact]
        public void CheckListFollowsTheFirstSignTickedNotTheFirstListed()
        {
            // Fièvre is ticked first, and the result, "Recherche d'une cause" under the acute
            // title, follows that sign.
            var phone = Run("tap Lombalgie commune", "tap Commencer", "tap Moins d'un mois", "tap Suivant",
                            "tap Fièvre", "tap Déficit moteur");
            Assert.Contains("[Valider]", phone.Screen());
            phone.Do("tap Valider");
            Assert.Contains("Recherche d'une cause", phone.Screen());
            Assert.Contains("« Lombalgie Aigüe »", phone.Screen());
        }

        [Fact]
        public void RowWithoutInformationStaysOnTheList()
        {
            // The last row carries no information, so tapping it keeps the message list on screen.
            var phone = Run("tap Lombalgie commune", "tap Commencer", "tap Entre un et trois mois", "tap Suivant",
                            "tap Peur de la douleur", "tap Valider", "tap Encourager la reprise d'activité");
            Assert.Contains("== TemplateMessageListPage « Lombalgie subaigüe »", phone.Screen());
        }

        [Fact]
        public void InformationIconsShowOnlyOnChoicesAndRowsThatCarryInformation()
        {
            // The "#2" suffix aims at the second information icon, the one beside Arrêt de travail
            // prolongé.
            var phone = Run("tap Lombalgie commune", "tap Commencer", "tap Entre un et trois mois", "tap Suivant",
                            "tap InformationJaune.png #2");
            Assert.Contains("== TemplateInfoPage « Arrêt de travail prolongé »", phone.Screen());
            phone.Do("back");
            phone.Do("tap Peur de la douleur");
            phone.Do("tap Valider");
            Assert.Contains("Encourager la reprise d'activité", phone.Screen());
            // On the message list, exactly one line shows the icon: only the row that carries
            // information has it.
            Assert.Single(phone.Screen().Split('\n'), line => line.Contains("InformationJaune.png"));
        }

        [Fact]
        public void BackFromACollapseNextScreenKeepsTheBreadcrumbsOfTheList()
        {
            // Four backs return from Suivi to the pathway list. The next pathway's title is built
            // from its own choice, with none of Lithiase biliaire's crumbs left.
            var phone = Run("tap Parcours de soins", "tap Lithiase biliaire", "tap Commencer", "tap Référentiel", "tap Suivi",
                            "back", "back", "back", "back", "tap Nodule thyroïdien sans hyperthyroïdie");
            Assert.Contains("== TemplateMessagePage « Nodule thyroïdien »", phone.Screen());
        }
    }
}
