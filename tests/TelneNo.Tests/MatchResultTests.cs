/*
 * Checks a league's match result page: choosing two different members, listing their earlier
 * results, and creating or editing a result through a form that checks cricket figures before
 * saving. Session.Result seeds each match as two rows, one per side, and GetMatchDetail reads a
 * saved match back.
 */
using System.Linq;
using Xunit;

namespace TelneNo.Tests
{
    public class MatchResultTests
    {
        /// <summary>
        /// These six taps come after login's three commands, so they are screens 4 to 9, and screen
        /// 9 is the page once both members are chosen.
        /// </summary>
        static string[] OpenMatchResult(string winner, string loser) => Session.Login("admin", "admin").Concat(new[]
        {
            "tap Summer Cup", "tap Match Result", "tap Select Winner", "tap " + winner, "tap Select Loser", "tap " + loser
        }).ToArray();

        [Fact]
        public void PickedPairListsTheirEarlierResults()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob"), carl = session.Member("carl"), dave = session.Member("dave");
                int cup = session.League("Summer Cup", bob, carl, dave);
                session.Result(cup, bob, carl, "first", 160, 20, 140, 20);
                session.Result(cup, bob, dave, "other pair", 160, 20, 140, 20);
                session.Result(cup, carl, bob, "second", 160, 20, 140, 20);

                // Choosing bob as both winner and loser is refused, then carl replaces him as the
                // loser, which makes screen 11 the pair's page.
                var screens = session.Phone(OpenMatchResult("bob", "bob").Concat(new[] { "tap Select Loser", "tap carl" }).ToArray());

                Assert.Contains("row\n    carl\n", screens[6]);
                Assert.Contains("Enter different teams", screens[9]);
                // Both bob-carl matches count whichever side won and are numbered in the order
                // saved, while bob against dave is left out.
                Assert.Contains("No of Matches Played: 2", screens[11]);
                Assert.Matches(@"Match # \n +1\n +first\n(.*\n)*.*Match # \n +2\n +second", screens[11]);
                Assert.DoesNotContain("other pair", screens[11]);
            }
        }

        [Fact]
        public void CreateRefusesBadFiguresThenSavesAndCounts()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob"), carl = session.Member("carl");
                session.League("Summer Cup", bob, carl);

                // Each Save is tapped with one bad figure, and typing a field name with no text
                // empties that field. Overs are read as overs.balls, so 12.7 asks for seven balls
                // in an over, and 1.5 in entryWin50 fails the number check.
                var screens = session.Phone(OpenMatchResult("bob", "carl").Concat(new[]
                {
                    "tap Create", "tap Save", "type Match Summary Bob by 20", "type entryWinRunsScored", "tap Save", "type entryWinRunsScored 160",
                    "type entryWinOversPlayed 12.7", "tap Save", "type entryWinOversPlayed 19.4", "type entryWinWktsFall 11", "tap Save",
                    "type entryWinWktsFall 6", "type entryWinRunsGiven 140", "type entryWinOverBowled 20", "type entryWinWktTaken 8", "type entryWin5W 3",
                    "tap Save", "type entryWin5W 1", "type entryWin50 1.5", "tap Save", "type entryWin50", "type entryLoseRunsScored 140",
                    "type entryLoseOversPlayed 20", "type entryLosWktsFall 8", "type entryLosRunsGiven 160", "type entryLosOverBowled 19.4",
                    "type entryLosWktTaken 6", "tap Save"
                }).ToArray());

                Assert.Contains("No of Matches Played: 0", screens[9]);
                Assert.Contains("Please enter match summary", screens[11]);
                Assert.Contains("Please enter runs scored", screens[14]);
                Assert.Contains("Balls can't be more than 6 in an over", screens[17]);
                Assert.Contains("Wickets fallen can't be more than 10 in an inning", screens[20]);
                Assert.Contains("5 Wickets taken can't be more than 2 in an inning", screens[26]);
                Assert.Contains("Please enter valid numbers", screens[29]);
                // No screen may show an error while these figures go through.
                Assert.DoesNotContain("Error:", string.Concat(screens));
                Assert.Contains("Result saved successfully", screens.Last());
                Assert.Contains("No of Matches Played: 1", screens.Last());
                Assert.Contains("Bob by 20", screens.Last());
                var rows = session.Api("GetMatchDetail", new { MatchNo = 1 })["MatchList"];
                // Row 0 is the winner's side as typed. Row 1 is the loser's side, whose runs given
                // are the 160 typed into entryLosRunsGiven.
                Assert.Equal(19.4, (double)rows[0]["OversPlayed"]);
                Assert.Equal(160, (int)rows[1]["RunsGiven"]);
            }
        }

        [Fact]
        public void EditFillsTheFormAndReplacesTheResult()
        {
            using (var session = new Session())
            {
                int bob = session.Member("bob"), carl = session.Member("carl");
                int cup = session.League("Summer Cup", bob, carl);
                session.Result(cup, bob, carl, "Bob by 20", 160, 19.4, 140, 20);

                var screens = session.Phone(OpenMatchResult("bob", "carl").Concat(new[] { "tap Edit", "type Match Summary Bob by 20, edited", "tap Save" }).ToArray());

                // Edit fills the form from the stored result, with the overs kept as 19.4 and the
                // coins field empty.
                Assert.Contains("[2] entry Overs Played: 19.4", screens[10]);
                Assert.Contains("[11] entry No of Coins:", screens[10]);
                Assert.Contains("entry Match Summary: Bob by 20", screens[10]);
                // Saving an edit replaces the result rather than adding one, so the count stays at
                // 1.
                Assert.Contains("No of Matches Played: 1", screens[12]);
                Assert.Contains("Bob by 20, edited", screens[12]);
            }
        }
    }
}
