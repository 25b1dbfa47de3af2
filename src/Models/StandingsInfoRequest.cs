/*
 * Standings request body with the API key, the "StandingInfo" operation name, the tournament id,
 * and the user id copied from User.shared at construction.
 */
namespace TelneNo.Models
{
    public class StandingsInfoRequest 
    {
        public StandingsInfoRequest(int tournamentID)
        {
            APIKey = Constants.apiKey;
            APIName = "StandingInfo";
            UserID = User.shared.UserID;
            TournamentID = tournamentID;
        }

        public string APIKey { get; set; }

        public string APIName { get; set; }
        public int UserID { get; set; }
        public int TournamentID { get; set; }
    }
}
