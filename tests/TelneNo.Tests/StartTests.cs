/*
 * Checks what the phone shows when it starts: the login page with no errors before any tap, and a
 * login that is remembered between runs in the same phone home until the user signs out.
 */
using System.Linq;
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

                // Screen 0 is what the phone prints before any command.
                Assert.Contains("[1] entry Username:", screens[0]);
                Assert.Contains("[3] button Login", screens[0]);
                Assert.DoesNotContain("Required", screens[0]);
                Assert.Contains("Username Required", screens[1]);
                Assert.Contains("Password Required", screens[1]);
                Assert.Contains("== Register ==", screens[2]);
                Assert.Contains("== MainPage ==", screens[3]);
            }
        }

        [Fact]
        public void SavedLoginSignsInAtTheNextStart()
        {
            using (var session = new Session())
            {
                // A first run logs in and saves the login. The second run answers only the
                // location question at start and lands on the leagues list.
                session.Phone(Session.Login("admin", "admin"));

                var screens = session.Phone("yes");

                Assert.Contains("Permission: allow Location", screens[0]);
                Assert.Contains("== Leagues ==", screens[0]);
            }
        }

        [Fact]
        public void SignOutForgetsTheLogin()
        {
            using (var session = new Session())
            {
                // After signing out, a fresh run asks no location question and stays on the login
                // page.
                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[] { "menu", "tap Sign out" }).ToArray());
                Assert.Contains("== MainPage ==", screens.Last());

                screens = session.Phone();

                Assert.DoesNotContain("Permission", screens[0]);
                Assert.Contains("== MainPage ==", screens[0]);
            }
        }
    }
}
