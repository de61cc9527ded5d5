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
    }
}
