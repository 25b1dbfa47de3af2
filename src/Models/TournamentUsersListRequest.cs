/*
 * Request bodies for a tournament's user-team list, fetched by tournament id, and for assigning a
 * user to a tournament team, which takes the tournament, user and team ids in that order.
 */
namespace TelneNo.Models
{
    public class TournamentUsersListRequest
    {
        public TournamentUsersListRequest(int TID)
        {
            TournamentID = TID;
        }
        public int TournamentID { get; set; }
    }

    public class UpdateTournamentUserTeamRequest
    {
        public UpdateTournamentUserTeamRequest(int TID, int UID, int TTID)
        {
            TournamentID = TID;
            UserID = UID;
            TournamentTeamID = TTID;
        }

        public int TournamentID { get; set; }
        public int UserID { get; set; }
        public int TournamentTeamID { get; set; }
    }

}
