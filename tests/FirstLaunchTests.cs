/*
 * Covers first launch and department settings on the console phone: the seven-card intro, the
 * settings page that needs both an organism and the CGU switch, the terms page, contacts filtered
 * by the saved code and the change of department. Saves are checked in the phone's SQLite file
 * itself through SavedSettings. A second Boot on the same folder shows whether the saved state
 * skips the intro. One test calls ContactRepository directly, off the UI thread, to see a save the
 * database refuses surface as an SQLiteException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using Xunit;
using ZalbeVel.Core.Services;

namespace ZalbeVel.Tests
{
    /// <summary>First launch, CGU, contacts and change of department.</summary>
    public class FirstLaunchTests : PhoneTest
    {
        /// <summary>
        /// The saved Settings rows (postal code, CGU accepted) of the phone's database, once they read
        /// expected or five seconds on.
        /// </summary>
        private static string SavedSettings(string dataFolder, string expected)
        {
            // Polls because the save reaches the file asynchronously. It reopens the database
            // every 50 ms until the ";"-joined "code,flag" rows equal expected or five seconds
            // pass, then returns the last read. On a mismatch, the caller's Assert.Equal shows the
            // real rows. An empty table reads as "", so with expected "" the first empty read
            // returns at once.
            string saved = null;
            for (var clock = Stopwatch.StartNew(); saved != expected && clock.Elapsed.TotalSeconds < 5; Thread.Sleep(50))
                using (var db = new SQLite.SQLiteConnection(Path.Combine(dataFolder, "Documents", "zalbevel.db")))
                    saved = string.Join(";", db.QueryScalars<string>("select CodePostal || ',' || CguAccepted from Settings"));
            return saved;
        }

        [Fact]
        public void FirstLaunchSavesTheChosenOrganismThenStartsOnHome()
        {
            var folder = NewFolder();
            var phone = Boot(folder);
            Assert.Contains("(card 1/7)", phone.Screen());
            Assert.Contains("[Passer]", phone.Screen());
            // Six swipes go from card 1 to card 7.
            for (var i = 0; i < 6; i++)
                phone.Do("swipe");
            Assert.Contains("(card 7/7)", phone.Screen());
            phone.Do("tap Démarrer");
            Assert.Contains("== SettingsPage", phone.Screen());
            phone.Do("pick 59 - CPAM du Nord");
            phone.Do("tap switch off");
            phone.Do("tap Démarrer");
            Assert.Contains("== HomePage", phone.Screen());
            // Picking 59 - CPAM du Nord and tapping the switch saves one row: postal code 59000
            // and CguAccepted stored as 1.
            Assert.Equal("59000,1", SavedSettings(folder, "59000,1"));

            phone = Boot(folder);
            Assert.Contains("== HomePage", phone.Screen());
            // Only Home is on the stack after the second Boot, so a saved setting skips the intro
            // and the settings page.
            Assert.Single(phone.CurrentPage.Navigation.NavigationStack);
        }

        [Theory]
        [InlineData("pick 2A - CPAM de Corse-du-Sud")]
        [InlineData("tap switch off")]
        public void SettingsWithoutOrganismOrCguSavesNothingAndStays(string onlyStep)
        {
            var folder = NewFolder();
            var phone = Boot(folder);
            phone.Do("tap Passer");
            phone.Do(onlyStep);
            // Either step alone leaves Démarrer refusing the tap, and the empty result shows that
            // no row was written.
            Assert.Throws<ArgumentException>(() => phone.Do("tap Démarrer"));
            Assert.Contains("== SettingsPage", phone.Screen());
            Assert.Equal("", SavedSettings(folder, ""));
        }

        [Fact]
        public void CguLinkOpensTheTermsAndBackReturns()
        {
            var phone = Boot();
            phone.Do("tap Passer");
            phone.Do("pick 75 - CPAM de Paris");
            phone.Do("tap les CGU");
            var screen = phone.Screen();
            Assert.Contains("== CGUPage « Conditions générales d'utilisation »", screen);
            Assert.Contains("Mentions légales", screen);
            phone.Do("back");
            // The department picked before opening the terms is still selected after back.
            Assert.Contains("{Choisissez votre département: 75 - CPAM de Paris}", phone.Screen());
        }

        [Fact]
        public void ContactsListTheSavedCodeWithAPhoneAndDialWithoutSpaces()
        {
            var phone = BootAtHome("75000");
            phone.Do("tap Contacts");
            var screen = phone.Screen();
            Assert.Contains("== ContactsPage", screen);
            Assert.Contains("Service médical", screen);
            Assert.Contains("Du lundi au vendredi, de 9 h à 12 h", screen);
            Assert.DoesNotContain("Service social", screen);
            Assert.DoesNotContain("CPAM du Nord", screen);
            phone.Do("tap 01 98 76 54 02");
            // The number is shown with spaces but dialled without them, as the "[phone] dials"
            // line in Output shows.
            Assert.Contains("[phone] dials 0198765402", phone.Output);
            phone.Do("back");
            Assert.Contains("== HomePage", phone.Screen());
        }

        [Fact]
        public void ChangeOfDepartmentSavesTheNewCodeAndContactsFollow()
        {
            var folder = NewFolder();
            var phone = BootAtHome("75000", folder);
            // The page is pushed from code, outside any phone command, so "show" follows before
            // the screen is read.
            Mvx.IoCProvider.Resolve<INavigationService>().GoChangePostalCode();
            phone.Do("show");
            Assert.Contains("Département actuel : 75", phone.Screen());
            phone.Do("pick 2A - CPAM de Corse-du-Sud");
            phone.Do("tap Valider");
            Assert.Contains("== HomePage", phone.Screen());
            Assert.Equal("20000,1", SavedSettings(folder, "20000,1"));
            phone.Do("tap Contacts");
            // Contacts now list the Corse-du-Sud number and none of the Paris ones.
            Assert.Contains("04 12 34 56 01", phone.Screen());
            Assert.DoesNotContain("01 98 76 54", phone.Screen());
        }

        [Fact]
        public void ASaveThatTheDatabaseRefusesFailsInsteadOfPassingForStored()
        {
            Boot();
            var contacts = Mvx.IoCProvider.Resolve<ZalbeVel.Core.Models.Repositories.ContactRepository>();
            // Phone is left null while every other field is set; the test expects this save to
            // fail.
            var contact = new ZalbeVel.Core.Models.EntitiesOld.Contact { OrganismCPAM = "CPAM de Paris", Phone = null, Category = "Médecins",
                DepartmentCode = "75", ZipCode = "75000", LegalMention = "", OpeningTime = "" };
            // Off the phone's UI thread, as DataService runs its repository calls.
            var save = Task.Run(() => contacts.SaveAsync(contact));
            // GetResult rethrows the task's own exception rather than an AggregateException, so
            // ThrowsAny sees the SQLiteException or a subclass.
            Assert.ThrowsAny<SQLite.SQLiteException>(() => save.GetAwaiter().GetResult());
        }

        [Fact]
        public void ValidateWithNothingChosenSavesNothingAndStays()
        {
            var folder = NewFolder();
            var phone = BootAtHome("01000", folder);
            Mvx.IoCProvider.Resolve<INavigationService>().GoChangePostalCode();
            phone.Do("show");
            // Valider with no department picked stays on the page, and the saved row keeps
            // 01000,1.
            phone.Do("tap Valider");
            Assert.Contains("== ChangePostalCodePage", phone.Screen());
            Assert.Equal("01000,1", SavedSettings(folder, "01000,1"));
        }
    }
}
