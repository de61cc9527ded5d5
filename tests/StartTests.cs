using Xunit;

namespace ZalbeVel.Tests
{
    public class StartTests : PhoneTest
    {
        [Fact]
        public void FirstStartShowsTheCarouselOverHome()
        {
            var phone = Boot();
            Assert.Contains("StartupCarouselPage", phone.Screen());
        }

        [Fact]
        public void StartWithASavedPostalCodeShowsHomeAlone()
        {
            var phone = BootAtHome();
            Assert.Contains("== HomePage", phone.Screen());
        }
    }
}
