using Xunit;

namespace TelneNo.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsLoginChecksFieldsAndOpensRegister()
        {
            using (var session = new Session())
            {
                var screens = session.Phone("tap Login", "tap Register Now", "back");

                Assert.Contains("[1] entry Username:", screens[0]);
                Assert.Contains("[3] button Login", screens[0]);
                Assert.DoesNotContain("Required", screens[0]);
                Assert.Contains("Username Required", screens[1]);
                Assert.Contains("Password Required", screens[1]);
                Assert.StartsWith("== Register ==", screens[2]);
                Assert.StartsWith("== MainPage ==", screens[3]);
            }
        }
    }
}
