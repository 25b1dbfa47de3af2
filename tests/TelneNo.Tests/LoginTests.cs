/*
 * Checks the two ways past the login page: the location question raised when Login is tapped, and
 * the face check that a member with a stored face must pass.
 */
using System.Linq;
using Xunit;

namespace TelneNo.Tests
{
    public class LoginTests
    {
        [Fact]
        public void AdminLogsInAfterDenialAndWrongPassword()
        {
            using (var session = new Session())
            {
                // Refusing location at the first tap stops before any login attempt. The second
                // tap repeats the warning, the location is then allowed, and the wrong password
                // fails, so screens 3 and 4 are those two taps.
                var screens = session.Phone("type Username admin", "type Password nope", "tap Login", "no", "OK", "tap Login", "OK", "yes", "type Password admin", "tap Login");

                Assert.Contains("Alert: Location Denied", screens[3]);
                Assert.DoesNotContain("Loading", screens[3]);
                Assert.Contains("Alert: Need location", screens[4]);
                Assert.Contains("Invalid username or password", screens[4]);
                Assert.Contains("== MainPage ==", screens[4]);
                Assert.Contains("== Leagues ==", screens[6]);
                Assert.Contains("toolbar Create", screens[6]);
            }
        }

        [Fact]
        public void FaceCheckedMemberGetsInOnlyWithTheirOwnFace()
        {
            using (var session = new Session())
            {
                string face = session.Photo("bob.jpg", "bob's face");
                session.Member("bob", face);

                // The face client finds no face in an empty file and gives carl's file an Id
                // different from bob's. Only the third tap, answered with bob's own photo, gets
                // in, and then as a member without Create.
                var screens = session.Phone(Session.Login("bob", "pwbob").Concat(new[]
                {
                    session.Photo("empty.jpg", ""), "tap Login", session.Photo("carl.jpg", "carl's face"), "tap Login", face
                }).ToArray());

                Assert.Contains("No face detected", screens[3]);
                Assert.Contains("Sorry, face recognition failed", screens[4]);
                Assert.Contains("== MainPage ==", screens[4]);
                Assert.Contains("== Leagues ==", screens[5]);
                Assert.DoesNotContain("toolbar Create", screens[5]);
            }
        }
    }
}
