/*
 * Top wicket takers request with a tournament id and the User.shared id captured at construction.
 */
namespace TelneNo.Models
{
    public class TopWicketListRequest
    {
        public TopWicketListRequest(int tournamentID)
        {
            UserID = User.shared.UserID;
            TournamentID = tournamentID;
        }
        public int TournamentID { get; set; }
        public int UserID { get; set; }
    }
}
