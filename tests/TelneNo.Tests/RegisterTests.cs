/*
 * Walks the register form through each check it makes, in the order they fire, ending in a sign-up
 * that opens the leagues list.
 */
using Xunit;

namespace TelneNo.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void RegisterChecksEachFieldInOrderThenSignsUp()
        {
            using (var session = new Session())
            {
                session.Member("bob");

                // Each tap of Register shows one failing check, and fixing it exposes the next.
                // Field 5 takes the user name: first bob, who is taken, then dave. The photo path
                // is an answer, so it stays inside screen 3.
                var screens = session.Phone("tap Register Now", "tap Register", "tap image", session.Photo("dave.jpg", "dave's face"),
                    "type First Name Dave", "tap Register", "type Last Name Test", "type 5 bob", "type Game ID G-9", "type Email dave@", "tap Register",
                    "type Email dave@example.com", "type 8 secret", "type Confirm Password secrets", "tap Register",
                    "type Confirm Password secret", "type Mobile Number 0700", "tap Register", "type 5 dave", "tap Register");

                Assert.Contains("Your picture required for registration", screens[2]);
                Assert.Contains("image (photo)", screens[3]);
                Assert.Contains("Please enter last name", screens[5]);
                Assert.Contains("Please enter valid email", screens[10]);
                Assert.Contains("Password doesn't match", screens[14]);
                Assert.Contains("Username already exists", screens[17]);
                Assert.Contains("== Register ==", screens[17]);
                Assert.Contains("== Leagues ==", screens[19]);
                Assert.DoesNotContain("== Register ==", screens[19]);
            }
        }
    }
}
