using TelneNo.Models;
using Xamarin.Forms;

namespace TelneNo.Views
{
    /// <summary>
    /// Add User for the league opened last, as StandingsTabPage reads it from the app's Properties.
    /// </summary>
    public class AddPlayer : AddUser
    {
        public AddPlayer() : base(storedTournament())
        {
            Title = "Add Player";
        }

        static TournamentList storedTournament()
        {
            var tournament = new TournamentList();
            if (Application.Current.Properties.ContainsKey(Constants.TournamentIDPrefs))
                tournament.TournamentID = (int)Application.Current.Properties[Constants.TournamentIDPrefs];
            if (Application.Current.Properties.ContainsKey(Constants.TournamentNamePrefs))
                tournament.TournamentName = (string)Application.Current.Properties[Constants.TournamentNamePrefs];
            return tournament;
        }
    }
}
