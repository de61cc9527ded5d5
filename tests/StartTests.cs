/*
 * Checks what happens at app start: the first-run carousel, the start on Home with a saved postal
 * code, and the replacement of a database whose user_version differs. It also covers how the
 * SQLite service copies the bundled database. Database tests edit the file directly with
 * sqlite-net, then boot again on the same folder. Further tests cover the Home tiles, theme
 * colours bound to the style service and closing the app with back.
 */
using System.IO;
using MvvmCross;
using Xunit;
using ZalbeVel.Core;
using ZalbeVel.Core.Services.ConnectionManager;

namespace ZalbeVel.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void FirstStartShowsTheCarouselOverHome()
        {
            // Without saved settings the carousel shows on top, while HomePage is already at the
            // bottom of the navigation stack.
            var phone = Boot();
            Assert.Contains("== StartupCarouselPage", phone.Screen());
            var navigation = ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).Navigation;
            Assert.Equal("HomePage", navigation.NavigationStack[0].GetType().Name);
        }

        [Fact]
        public void StartWithASavedPostalCodeShowsHomeAlone()
        {
            var phone = BootAtHome();
            Assert.Contains("== HomePage", phone.Screen());
            Assert.Contains("(image homeIllu.png)", phone.Screen());
        }

        [Fact]
        public void DatabaseOfAnotherVersionIsReplacedAndKeepsThePostalCode()
        {
            var folder = NewFolder();
            BootAtHome("59000", folder);
            var file = Path.Combine(folder, "Documents", "zalbevel.db");
            using (var db = new SQLite.SQLiteConnection(file))
            {
                // Emptying Contact and setting user_version to 15 marks the file as another
                // version; the boot must swap in the version 16 database, refill Contact and carry
                // over the postal code 59000.
                db.Execute("delete from Contact");
                db.Execute("pragma user_version = 15");
            }
            // Clears sqlite-net's pooled async connections so the next boot opens the edited file.
            SQLite.SQLiteAsyncConnection.ResetPool();

            var phone = Boot(folder);

            Assert.Contains("== HomePage", phone.Screen());
            using (var db = new SQLite.SQLiteConnection(file))
            {
                Assert.Equal(16, db.ExecuteScalar<int>("pragma user_version"));
                Assert.Equal("59000", db.ExecuteScalar<string>("select CodePostal from Settings"));
                Assert.True(db.ExecuteScalar<int>("select count(*) from Contact") > 0);
            }
        }

        [Fact]
        public void DatabaseReplacedWhileItsConnectionIsOpenIsReadFromTheNewFile()
        {
            BootAtHome("59000");
            var sqlite = Mvx.IoCProvider.Resolve<ISQLiteService>();
            // BootAtHome inserted one Settings row, so a count of zero on the connection from
            // CreateDB shows it reads the freshly copied bundled file.
            sqlite.DeleteDB();
            var connection = sqlite.CreateDB(typeof(CoreApp).Assembly.GetManifestResourceStream("ZalbeVel.Core.Data.zalbevel.db"));
            Assert.Equal(0, connection.ExecuteScalarAsync<int>("select count(*) from Settings").Result);
        }

        [Fact]
        public void DatabaseCopyFailingMidwayIsReportedAndLeavesNoFile()
        {
            var folder = NewFolder();
            Boot(folder);
            // The stream yields the first 4096 bytes of the bundled database and then throws;
            // CreateDB must let the IOException through and leave no database file.
            var head = new byte[4096];
            typeof(CoreApp).Assembly.GetManifestResourceStream("ZalbeVel.Core.Data.zalbevel.db").ReadExactly(head);
            Assert.Throws<IOException>(() => Mvx.IoCProvider.Resolve<ISQLiteService>().CreateDB(new FailingStream(head)));
            Assert.False(File.Exists(Path.Combine(folder, "Documents", "zalbevel.db")));
        }

        /// <summary>A stream whose read fails once its bytes are read, as on a read error.</summary>
        private class FailingStream : MemoryStream
        {
            public FailingStream(byte[] bytes) : base(bytes) { }
            /// <summary>
            /// Reads go to the base stream until Position reaches Length, then throw instead of
            /// returning 0 for end of stream.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count)
                => Position < Length ? base.Read(buffer, offset, count) : throw new IOException("read error");
        }

        [Theory]
        [InlineData("Transport", "TemplateIndicationsQuestionPage")]
        [InlineData("Arrêt de travail", "AtListFavorisPage")]
        [InlineData("Dispositifs médicaux", "TemplateListPage")]
        public void TileOpensItsCategoryAndBackReturnsHome(string tile, string page)
        {
            var phone = BootAtHome();
            phone.Do("tap " + tile);
            Assert.Equal(page, phone.CurrentPage.GetType().Name);
            phone.Do("back");
            Assert.Contains("== HomePage", phone.Screen());
        }

        [Fact]
        public void ThemeChangeRecoloursAViewBoundToTheActiveBottomBarColour()
        {
            BootAtHome();
            var style = MvvmCross.Mvx.IoCProvider.Resolve<ZalbeVel.Core.Services.IStyleService>();
            var label = new Xamarin.Forms.Label { BindingContext = style };
            // The bound label follows Btn_Active_Color: white under the dark theme and RGB 68,
            // 103, 159 under the light one.
            label.SetBinding(Xamarin.Forms.Label.TextColorProperty, new Xamarin.Forms.Binding(nameof(style.Btn_Active_Color)));
            style.SetDarkTheme();
            Assert.Equal(Xamarin.Forms.Color.White, label.TextColor);
            style.SetLightTheme();
            Assert.Equal(Xamarin.Forms.Color.FromRgb(68, 103, 159), label.TextColor);
        }

        [Fact]
        public void BackOnHomeClosesTheApp()
        {
            var phone = BootAtHome();
            phone.Do("back");
            Assert.True(phone.Closed);
        }
    }
}
