/*
 * Checks the standings, top scorer and top wickets tabs against figures worked out by hand from
 * results seeded through the API, and checks that an empty league lists its members with no
 * matches.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TelneNo.Tests
{
    public class StandingsTests
    {
        /// <summary>The screen without its image lines, so a row's texts follow each other.</summary>
        static string Texts(string screen) => Regex.Replace(screen, @" *image .*\n", "");

        [Fact]
        public void TabsRankMembersFromDetailAndMenu()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob"), carl = session.Member("carl"), dave = session.Member("dave");
                int cup = session.League("Summer Cup", bob, carl, dave);
                session.Result(cup, bob, carl, "Bob by 20", 160, 19.4, 140, 20, 8, 6);
                session.Result(cup, carl, dave, "Carl by 30", 150, 20, 120, 20, 9, 5);
                session.Result(cup, dave, bob, "Dave chased it", 100, 10.2, 99, 20, 10, 2);

                // Screens 5 and 11 are the standings reached from the league detail and from the
                // menu.
                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[]
                {
                    "tap Summer Cup", "tap Standings", "tap Top Scorer", "tap Top Wickets", "back", "back", "menu", "tap Standings"
                }).ToArray());

                // All three won once (PTS 2), so the net run rate ranks them.
                foreach (var standings in new[] { screens[5], screens[11] })
                {
                    Assert.Contains("== Summer Cup ==", standings);
                    // Net run rate is runs scored per over faced minus runs conceded per over
                    // bowled, with 19.4 overs counted as 19 and 4/6. Dave: 220/30.333 - 249/40 =
                    // 7.253 - 6.225 = 1.028. Bob: 259/39.667 - 240/30.333 = -1.383.
                    Assert.Matches(@"1\n +dave\n(.*\n)* +NR: 1\.028\n(.*\n)* +2\n +carl\n(.*\n)* +NR: 0\.191\n(.*\n)* +3\n +bob\n(.*\n)* +NR: -1\.383", Texts(standings));
                    Assert.Contains("Last Updated: 2", standings);
                }
                // Runs add up over both of a member's matches, so carl has 140 + 150 = 290.
                Assert.Matches(@"1\n +carl\n +Runs: 290\n(.*\n)* +2\n +bob\n +Runs: 259\n(.*\n)* +3\n +dave\n +Runs: 220", Texts(screens[6]));
                // Wickets taken: carl has 6 + 9 and dave 5 + 10, a tie at 15, and bob has 8 + 2.
                Assert.Matches(@"1\n +carl\n +Wkts: 15\n(.*\n)* +2\n +dave\n +Wkts: 15\n(.*\n)* +3\n +bob\n +Wkts: 10", Texts(screens[7]));
            }
        }

        [Fact]
        public void PointsRankBeforeRunRateAndAnEmptyLeagueHasNoRows()
        {
            using (var session = new Session())
            {
                int amy = session.Member("amy"), ben = session.Member("ben"), cat = session.Member("cat");
                int cup = session.League("Summer Cup", amy, ben, cat);
                session.League("Empty League", amy);
                session.Result(cup, amy, ben, "close", 101, 20, 100, 20);
                session.Result(cup, amy, cat, "close", 101, 20, 100, 20);
                session.Result(cup, cat, ben, "rout", 200, 10, 50, 20);

                var screens = session.Phone(Session.Login("admin", "admin").Concat(new[] { "tap Summer Cup", "tap Standings", "back", "back", "tap Empty League", "tap Standings" }).ToArray());

                // Amy wins twice for 4 points with 202/40 - 200/40 = 0.05, and ranks above cat,
                // whose 300/30 - 151/40 = 6.225 is higher.
                Assert.Matches(@"1\n +amy\n(.*\n)* +PTS: 4\n +NR: 0\.05\n(.*\n)* +2\n +cat\n(.*\n)* +PTS: 2\n +NR: 6\.225\n(.*\n)* +3\n +ben\n(.*\n)* +PTS: 0\n +NR: -6\.283", Texts(screens[5]));
                Assert.Contains("== Standings ==", screens[9]);
                Assert.Contains("amy", screens[9]);
                Assert.Contains("Matches: 0", screens[9]);
                Assert.DoesNotContain("Last Updated: 2", screens[9]);
            }
        }
    }
}
