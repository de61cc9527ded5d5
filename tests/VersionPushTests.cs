/*
 * Checks the store-version prompt shown at boot and push messages shown as alerts. Version tests
 * first boot at Home, then set PHONE_STORE_VERSION or PHONE_NETWORK and boot through
 * Phone.Phone.Boot directly. The base Boot would clear both variables. Each test resets them at
 * its end, since environment variables are shared by the whole process.
 */
using System;
using Xunit;

namespace ZalbeVel.Tests
{
    public class VersionPushTests : PhoneTest
    {
        [Fact]
        public void NewerStoreVersionOffersTheStore()
        {
            var folder = NewFolder();
            BootAtHome(dataFolder: folder);
            Environment.SetEnvironmentVariable("PHONE_STORE_VERSION", "2.0.0");
            var phone = Phone.Phone.Boot(folder);

            // A store version of 2.0.0 raises the Nouvelle Version alert; Oui closes it and opens
            // the store page.
            Assert.Equal("Nouvelle Version", phone.Alert?.Title);
            phone.Do("tap Oui");
            Assert.Null(phone.Alert);
            Assert.Contains("[phone] opens the app store page", phone.Output);
            Environment.SetEnvironmentVariable("PHONE_STORE_VERSION", null);
        }

        /// <summary>
        /// A store version of 1.0.0 with network shows no alert, and neither does 2.0.0 when the
        /// network is none.
        /// </summary>
        [Theory]
        [InlineData("1.0.0", null)]
        [InlineData("2.0.0", "none")]
        public void SameVersionOrNoNetworkShowsNothing(string storeVersion, string network)
        {
            var folder = NewFolder();
            BootAtHome(dataFolder: folder);
            Environment.SetEnvironmentVariable("PHONE_STORE_VERSION", storeVersion);
            Environment.SetEnvironmentVariable("PHONE_NETWORK", network);
            var phone = Phone.Phone.Boot(folder);

            Assert.Null(phone.Alert);
            Assert.Contains("== HomePage", phone.Screen());
            Environment.SetEnvironmentVariable("PHONE_STORE_VERSION", null);
            Environment.SetEnvironmentVariable("PHONE_NETWORK", null);
        }

        [Fact]
        public void PushShowsItsTitleAndMessageOnTheMainPage()
        {
            var phone = BootAtHome();
            phone.Do("push Rappel | Nouvelle fiche disponible");
            Assert.Equal("Rappel", phone.Alert?.Title);
            Assert.Equal("Nouvelle fiche disponible", phone.Alert?.Message);
            phone.Do("tap OK");
            Assert.Null(phone.Alert);
        }

        [Fact]
        public void PushWithoutTitleOrMessageKeepsTheAppRunning()
        {
            var phone = BootAtHome();
            // A push carrying only a Title still raises an alert, seen after the show command; an
            // empty push raises none, and the app keeps navigating.
            Microsoft.AppCenter.Push.Push.Deliver(new System.Collections.Generic.Dictionary<string, string> { { "Title", "Rappel" } });
            phone.Do("show");
            Assert.Equal("Rappel", phone.Alert?.Title);
            phone.Do("tap OK");
            Microsoft.AppCenter.Push.Push.Deliver(new System.Collections.Generic.Dictionary<string, string>());
            phone.Do("tap Transport");
            Assert.Null(phone.Alert);
            Assert.Contains("== TemplateIndicationsQuestionPage", phone.Screen());
        }
    }
}
