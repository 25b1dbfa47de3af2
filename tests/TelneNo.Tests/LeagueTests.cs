/*
 * Drives the phone through the league screens as the admin or as a member, and checks what the
 * screens print and, through the API, what was stored. Screen indices count only commands. Answers
 * to questions, such as "yes", "No" or a photo path, print inside the screen of the command that
 * asked, so login's four lines fill screens 1 to 3.
 */
using System.Linq;
using Xunit;

namespace TelneNo.Tests
{
    public class LeagueTests
    {
        [Fact]
        public void AdminSeesEveryLeagueAndMemberOnlyTheirs()
        {
            using (var session = new Session())
            {
                // One file serves as both bob's sign-up face and his login face, so the face
                // client's digest of its bytes matches.
                string face = session.Photo("bob.jpg", "bob's face");
                int bob = session.Member("bob", face);
                session.League("Summer Cup", bob);
                session.League("Winter Shield");

                var admin = session.Phone(Session.Login("admin", "admin"));
                // A new phone home is a new phone, so bob's run doesn't start from the admin login
                // that the run above saved.
                session.PhoneHome = "bob";
                var member = session.Phone(Session.Login("bob", "pwbob").Concat(new[] { face, "tap Summer Cup" }).ToArray());

                Assert.Contains("Summer Cup", admin[3]);
                Assert.Contains("Winter Shield", admin[3]);
                Assert.Contains("Summer Cup", member[3]);
                // Bob sees only the league he was added to, while the admin sees both.
                Assert.DoesNotContain("Winter Shield", member[3]);
                Assert.Contains("== Summer Cup ==", member[4]);
                // Bob's detail page lacks Add User and the Delete button that the admin's detail
                // page shows.
                Assert.DoesNotContain("Delete", member[4]);
                Assert.DoesNotContain("Add User", member[4]);
            }
        }

        [Fact]
        public void DetailShowsTheLeagueAndItsRules()
        {
            using (var session = new Session())
            {
                session.League("Summer Cup");

                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[] { "tap Summer Cup", "tap Rules" }).ToArray());

                Assert.Contains("[1] toolbar Edit", screens[4]);
                Assert.Contains("Summer Cup desc", screens[4]);
                // The logo comes from the session's loopback server, whose port changes each run,
                // so only the prefix is checked.
                Assert.Contains("image http://127.0.0.1:", screens[4]);
                Assert.Contains("button Delete", screens[4]);
                Assert.Contains("== Rules ==", screens[5]);
                Assert.Contains("Summer Cup rules", screens[5]);
            }
        }

        [Fact]
        public void CreateNeedsNameAndLogo()
        {
            using (var session = new Session())
            {
                // Save is tapped three times: with nothing typed, then with a name but no logo,
                // then with every field. Take Photo and the path answer the logo question inside
                // the Add Logo screen, so the three Saves are screens 5, 7 and 11.
                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[]
                {
                    "tap Create", "tap Save", "type League Name Summer Cup", "tap Save", "tap Add Logo", "Take Photo", session.Photo("logo.png", "logo"),
                    "type League Rules No bouncers", "tap 4 Innings Match", "tap Save"
                }).ToArray());

                Assert.Contains("League name Required", screens[5]);
                Assert.Contains("League logo Required", screens[7]);
                Assert.Contains("League saved successfully", screens[11]);
                Assert.Contains("== Leagues ==", screens[11]);
                Assert.Contains("Summer Cup", screens[11]);
                var league = session.Api("TournamentList", new { UserID = 1 })["TournamentList"][0];
                Assert.Equal("No bouncers", (string)league["TournamentRules"]);
                // Tapping 4 Innings Match is stored as IsOneDayMatch true.
                Assert.True((bool)league["IsOneDayMatch"]);
                Assert.StartsWith("images/leagues/", (string)league["TournamentImage"]);
            }
        }

        [Fact]
        public void EditKeepsLogoAndFourInnings()
        {
            using (var session = new Session())
            {
                session.League("Summer Cup");
                // Sets league 1 to four innings through the API. The logo read just after this
                // call is the one the phone's edit must keep.
                session.Api("CreateTournament", new { TournamentID = 1, UserID = 1, TournamentName = "Summer Cup", IsOneDayMatch = true });
                string logo = (string)session.Api("TournamentList", new { UserID = 1 })["TournamentList"][0]["TournamentImage"];

                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[] { "tap Summer Cup", "tap Edit", "type League Name Summer Cup 2027", "tap Save" }).ToArray());

                Assert.Contains("[1] entry League Name: Summer Cup", screens[5]);
                Assert.Contains("switch 4 Innings Match on", screens[5]);
                Assert.Contains("Summer Cup 2027", screens[7]);
                var league = session.Api("TournamentList", new { UserID = 1 })["TournamentList"][0];
                // The edit sent only a new name, yet the stored logo and the four-innings flag
                // stay as they were.
                Assert.Equal(logo, (string)league["TournamentImage"]);
                Assert.True((bool)league["IsOneDayMatch"]);
            }
        }

        [Fact]
        public void DeleteAsksFirst()
        {
            using (var session = new Session())
            {
                session.League("Summer Cup");
                session.League("Winter Shield");

                // The first Delete, answered No, leaves the detail page open as screen 5. The
                // second, answered Yes, deletes the league.
                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[] { "tap Winter Shield", "tap Delete", "No", "tap Delete", "Yes" }).ToArray());

                Assert.Contains("== Winter Shield ==", screens[5]);
                Assert.Contains("League deleted successfully", screens[6]);
                Assert.Contains("== Leagues ==", screens[6]);
                Assert.DoesNotContain("Winter Shield", screens[6]);
                Assert.Contains("Summer Cup", screens[6]);
            }
        }
    }
}
