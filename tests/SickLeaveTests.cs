/*
 * Covers the sick-leave memo list: opening a memo's result and PDF, search filtering, and starring
 * favourites that persist when the app boots again on the same data folder. Assertions compare the
 * ordered memo labels that Memos reads from the screen.
 */
using System.Linq;
using Xunit;

namespace ZalbeVel.Tests
{
    /// <summary>Sick-leave memos (J05) and their favourites (J06).</summary>
    public class SickLeaveTests : PhoneTest
    {
        /// <summary>
        /// Labels in the order the unfiltered list shows them; Memos keeps only screen lines equal
        /// to one of these, in screen order.
        /// </summary>
        private static readonly string[] AllMemos = { "Dépression", "Entorse de la cheville", "Lombalgie commune", "Syndrome du canal carpien" };

        /// <summary>Memo labels in the order the list shows them.</summary>
        private static string[] Memos(Phone.Phone phone) =>
            phone.Screen().Split('\n').Select(l => l.Trim()).Where(AllMemos.Contains).ToArray();

        [Fact]
        public void AMemoLeadsFromTheListToItsDurationAndPdf()
        {
            var phone = BootAtHome();
            phone.Do("tap Arrêt de travail");
            Assert.Equal(AllMemos, Memos(phone));
            phone.Do("tap Entorse de la cheville");
            phone.Do("tap Travail physique léger");
            Assert.Contains("== TemplateResultMessagePage « Entorse de la cheville »", phone.Screen());
            Assert.Contains("7 jours", phone.Screen());
            phone.Do("tap Consulter le mémo PDF");
            Assert.Contains("at_entorse.pdf", phone.Output);
        }

        /// <summary>
        /// Two letters do not filter: en still lists all four, although Dépression and Lombalgie
        /// commune lack it. depre matches Dépression once accents are folded, and CANAL matches
        /// whatever the case.
        /// </summary>
        [Theory]
        [InlineData("en", new[] { "Dépression", "Entorse de la cheville", "Lombalgie commune", "Syndrome du canal carpien" })]
        [InlineData("depre", new[] { "Dépression" })]
        [InlineData("CANAL", new[] { "Syndrome du canal carpien" })]
        public void SearchFiltersFromThreeLettersWithAccentsAndCaseFolded(string text, string[] expected)
        {
            var phone = BootAtHome();
            phone.Do("tap Arrêt de travail");
            phone.Do($"type Rechercher un mémo = {text}");
            Assert.Equal(expected, Memos(phone));
        }

        [Fact]
        public void StarsAreKeptAcrossStartsAndTheHeaderStarShowsThemAlone()
        {
            var folder = NewFolder();
            var phone = BootAtHome(dataFolder: folder);
            phone.Do("tap Arrêt de travail");
            // Starring the fourth and second rows and then tapping the white header star leaves
            // Entorse and Syndrome, in list order.
            phone.Do("tap FavorisEmptyVert.png #4");
            phone.Do("tap FavorisEmptyVert.png #2");
            phone.Do("tap FavorisEmptyBlanc.png");
            Assert.Equal(new[] { "Entorse de la cheville", "Syndrome du canal carpien" }, Memos(phone));

            // Booting again on the same folder must still show both favourites.
            phone = Boot(folder);
            phone.Do("tap Arrêt de travail");
            phone.Do("tap FavorisEmptyBlanc.png");
            Assert.Equal(new[] { "Entorse de la cheville", "Syndrome du canal carpien" }, Memos(phone));
            // Unstarring a favourite, then showing all memos and favourites again.
            phone.Do("tap FavorisFillVert.png");
            phone.Do("tap FavorisFillBlanc.png");
            Assert.Equal(AllMemos, Memos(phone));
            phone.Do("tap FavorisEmptyBlanc.png");
            Assert.Equal(new[] { "Syndrome du canal carpien" }, Memos(phone));
        }

        [Fact]
        public void FavouritesSkipASavedLabelThatNoMemoHasAnyMore()
        {
            var phone = BootAtHome();
            // The saved ATFavoris value is a JSON list; its label with no matching memo is
            // skipped, leaving Dépression.
            Xamarin.Essentials.Preferences.Set("ATFavoris", "[\"Mémo retiré\",\"Dépression\"]");
            phone.Do("tap Arrêt de travail");
            phone.Do("tap FavorisEmptyBlanc.png");
            Assert.Equal(new[] { "Dépression" }, Memos(phone));
        }

        [Fact]
        public void SearchWithTheFavouritesShownKeepsToThem()
        {
            var phone = BootAtHome();
            phone.Do("tap Arrêt de travail");
            phone.Do("tap FavorisEmptyVert.png #1");
            phone.Do("tap FavorisEmptyBlanc.png");
            // Search applies within the favourites: cheville finds nothing because only Dépression
            // is starred, and clearing the text shows Dépression again.
            phone.Do("type Rechercher un mémo = cheville");
            Assert.Empty(Memos(phone));
            phone.Do("type Rechercher un mémo = ");
            Assert.Equal(new[] { "Dépression" }, Memos(phone));
        }
    }
}
