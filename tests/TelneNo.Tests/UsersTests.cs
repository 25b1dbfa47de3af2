/*
 * Tests the user-management screens of the app end to end through a scripted Session. Each test
 * seeds members and leagues, feeds a login followed by tap, type and dialog steps to
 * Session.Phone, and gets back an array of screen texts. Assertions check chosen screens for
 * headings, rows and alerts. Where the saved result matters, the test also reads the league's
 * membership back from the server through the Members helper.
 */
using System.Linq;
using Xunit;

namespace TelneNo.Tests
{
    public class UsersTests
    {
        /// <summary>
        /// Calls GetUsersByTournamentID and joins each Username in SelectedUserList with commas,
        /// keeping the server's order, so the tests compare exact strings such as "bob,admin".
        /// </summary>
        static string Members(Session session, int league) => string.Join(",", session.Api("GetUsersByTournamentID", new { TournamentID = league })["SelectedUserList"].Select(u => (string)u["Username"]));

        [Fact]
        public void AddUserMovesUsersAndSavesExactlyTheChosen()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob");
                session.Member("carl");
                session.Member("dave");
                int cup = session.League("Summer Cup", bob);

                // The first Save runs before any credits are typed, so its screen should show the
                // Credits Required message.
                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[]
                {
                    "tap Summer Cup", "tap Add User", "tap Save", "type Credits Per User 100", "tap Select Users", "tap +", "tap Select all", "tap X", "tap Done", "tap Save"
                }).ToArray());

                // bob was created as a member of Summer Cup, so he is expected on the Add User
                // screen.
                Assert.Contains("bob", screens[5]);
                Assert.Contains("Credits Required", screens[6]);
                Assert.Matches(@"SELECTED USERS\n.*row\n +bob\n +\[\d+\] button X\nSELECT\n", screens[8]);
                Assert.Matches(@"SELECTED USERS\n.*row\n +bob\n(.*\n)* +admin\n(.*\n)*SELECT\n", screens[9]);
                Assert.Contains("carl, dave", screens[12]);
                Assert.Contains("Users saved successfully", screens[13]);
                // "tap X" removes bob after "Select all", so the saved list holds admin, carl and
                // dave but not bob.
                Assert.Equal("admin,carl,dave", Members(session, cup));
            }
        }

        [Fact]
        public void AddPlayerWorksOnTheLeagueOpenedLast()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob");
                // Summer Cup is created first and Winter Shield last, so the saved players must
                // land only in Winter Shield.
                session.League("Summer Cup");
                int shield = session.League("Winter Shield", bob);

                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[]
                {
                    "tap Winter Shield", "menu", "tap Add Player", "type Credits Per User 10", "tap Select Users", "tap Select all", "tap Done", "tap Save"
                }).ToArray());

                Assert.Contains("== Add Player ==", screens[6]);
                Assert.Contains("bob", screens[6]);
                Assert.Contains("Users saved successfully", screens[11]);
                Assert.Equal("bob,admin", Members(session, shield));
            }
        }

        [Fact]
        public void ChangeTeamAsksThenShowsTheNewTeam()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob"), carl = session.Member("carl");
                session.League("Summer Cup", bob, carl);

                // The first India choice is declined with No and the second is accepted with Yes.
                // Session.StopServer is followed by reopening Users, which should bring up an
                // error alert.
                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[]
                {
                    "tap Summer Cup", "tap Users", "tap 4", "tap India", "No", "tap India", "Yes", "back", Session.StopServer, "tap Users", "OK"
                }).ToArray());

                Assert.Contains("== Select Team ==", screens[6]);
                Assert.Contains("assign team India to carl", screens[7]);
                Assert.Contains("== Select Team ==", screens[7]);
                Assert.Contains("Team updated successfully", screens[8]);
                Assert.Matches(@"row\n +carl\n +\[\d+\] button Change Team\n +India\n", screens[8]);
                // Only carl's row should show India; bob's row must not.
                Assert.DoesNotContain("bob\n    [2] button Change Team\n    India", screens[8]);
                Assert.Contains("Alert: Error", screens[11]);
                Assert.Contains("== Users ==", screens[11]);
                // With the server stopped, the Users screen should show an alert, not raw
                // exception text.
                Assert.DoesNotContain("Exception:", screens[11]);
            }
        }

        [Fact]
        public void ApprovePlayerListsThePlayers()
        {
            using (var session = new Session())
            {
                session.Member("bob");

                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[] { "menu", "tap Approve Player" }).ToArray());

                Assert.Contains("== Approve Player ==", screens[5]);
                // bob's approval row should show his details, including Game ID G-bob and Active:
                // True.
                Assert.Matches(@"row\n +bob\n +bob\n +Test\n +Game ID: G-bob\n +Active: True", screens[5]);
                Assert.Contains("Game ID: ADMIN", screens[5]);
            }
        }
    }
}
