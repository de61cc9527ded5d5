/*
 * Checks the Plus menu of the bottom bar: its rows, the pages they open and how navigation
 * returns. It also checks side effects the phone reports in its output, such as opened links and
 * shared text. Tests boot at Home and tap Plus first. The version test also sets an environment
 * variable read at boot and clears it afterwards.
 */
using System;
using Xamarin.Forms;
using Xunit;
using ZalbeVel.Core.ViewModels.Parameters;

namespace ZalbeVel.Tests
{
    /// <summary>The Plus menu of the bottom bar and the pages it leads to.</summary>
    public class PlusMenuTests : PhoneTest
    {
        /// <summary>
        /// A second tap on Plus while its page shows must not push another one: the navigation
        /// stack holds exactly one ParameterPage.
        /// </summary>
        [Fact]
        public void PlusShowsItsSevenRowsAndASecondTapStaysThere()
        {
            var phone = BootAtHome();
            phone.Do("tap Plus");
            phone.Do("tap Plus");
            var screen = phone.Screen();
            Assert.Contains("== ParameterPage « Plus : Mes paramètres »", screen);
            foreach (var row in new[] { "Changer mon numéro de département", "Donner mon avis", "Partager l'application",
                                        "Accéder au mode d'emploi", "Lire les CGU", "À propos", "Tests de design" })
                Assert.Contains(row, screen);
            Assert.Single(phone.CurrentPage.Navigation.NavigationStack, p => p.GetType().Name == "ParameterPage");
        }

        [Theory]
        [InlineData("Changer mon numéro de département", "ChangePostalCodePage")]
        [InlineData("Lire les CGU", "CGUPage")]
        [InlineData("À propos", "AboutPage")]
        public void RowOpensItsPageAndTheArrowComesBack(string row, string page)
        {
            var phone = BootAtHome();
            phone.Do("tap Plus");
            phone.Do("tap " + row);
            Assert.Equal(page, phone.CurrentPage.GetType().Name);
            // The postal-code page is only checked for opening; the arrow back to ParameterPage is
            // checked for the other two pages.
            if (page == "ChangePostalCodePage")
                return;
            phone.Do("tap ArrowWhite.png");
            Assert.Equal("ParameterPage", phone.CurrentPage.GetType().Name);
        }

        [Fact]
        public void OpinionOpensTheSurveyAndShareSharesTheStoreLinks()
        {
            var phone = BootAtHome();
            phone.Do("tap Plus");
            phone.Do("tap Donner mon avis");
            // The survey and share rows keep ParameterPage on screen and show up only as an opened
            // form link and a shared message in the output.
            Assert.Matches(@"\[phone\] opens https://\S+/viewform", phone.Output);
            phone.Do("tap Partager l'application");
            Assert.Contains("[phone] shares \"Veuillez trouver le lien pour télécharger l'application seldeza Mémo", phone.Output);
            Assert.Contains("(seldezaMémo)", phone.Output);
            Assert.Equal("ParameterPage", phone.CurrentPage.GetType().Name);
        }

        [Fact]
        public void GuideReplayEndsWithJaiComprisBackOnPlus()
        {
            var phone = BootAtHome();
            phone.Do("tap Plus");
            phone.Do("tap Accéder au mode d'emploi");
            Assert.Contains("[Passer]", phone.Screen());
            // Six swipes move from card 1 to card 7, where J'ai compris ends the guide.
            for (var i = 0; i < 6; i++)
                phone.Do("swipe");
            Assert.Contains("(card 7/7)", phone.Screen());
            phone.Do("tap J'ai compris");
            Assert.Contains("== ParameterPage", phone.Screen());
            // The replay returns to the Plus page that opened it: back leaves Plus, not to the guide.
            phone.Do("back");
            Assert.Contains("== HomePage", phone.Screen());
        }

        [Theory]
        [InlineData("2.4.1", "seldeza Mémo version 2.4.1")]
        [InlineData("", "seldeza Mémo")]
        public void AboutShowsTheAppVersionOrTheBareName(string version, string shown)
        {
            // The base Boot does not clear PHONE_APP_VERSION, so the finally block resets it for
            // later tests; an empty value leaves only the app name.
            Environment.SetEnvironmentVariable("PHONE_APP_VERSION", version);
            try
            {
                var phone = BootAtHome();
                phone.Do("tap Plus");
                phone.Do("tap À propos");
                Assert.Contains("== AboutPage", phone.Screen());
                Assert.Equal(shown, ((AboutViewModel)phone.CurrentPage.BindingContext).Version);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PHONE_APP_VERSION", null);
            }
        }

        [Fact]
        public void DesignTestsSwitchItsMarginColourAndOpenTheSandbox()
        {
            // The margin colour button switches between blue and another colour, so two taps
            // restore blue; the dynamic page shows its sample label size and spacing.
            var phone = Run("tap Plus", "tap Tests de design");
            var page = phone.CurrentPage;
            Assert.Equal("DesignTestsPage", page.GetType().Name);
            Assert.Equal(Color.Blue, page.BackgroundColor);
            phone.Do("tap Changer la couleur de la marge");
            Assert.NotEqual(Color.Blue, page.BackgroundColor);
            phone.Do("tap Changer la couleur de la marge");
            Assert.Equal(Color.Blue, page.BackgroundColor);
            phone.Do("tap Ouvrir la page dynamique");
            var screen = phone.Screen();
            Assert.Contains("== DynamicSandBoxPage", screen);
            Assert.Contains("Label en taille  16", screen);
            Assert.Contains("Spacing :  10", screen);
        }
    }
}
