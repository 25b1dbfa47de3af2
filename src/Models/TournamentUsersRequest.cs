/*
 * Request bodies for fetching a tournament's users by tournament id and for saving a selection of
 * users into a tournament with a per-user credit.
 */
namespace TelneNo.Models
{
    public class TournamentUsersRequest
    {
        public TournamentUsersRequest(int TID)
        {
            TournamentID = TID;
        }
        public int TournamentID { get; set; }
    }

    public class SaveUserInTournamentRequest
    {
        public SaveUserInTournamentRequest(int TID, int perUserCredit, string userIds)
        {
            TournamentID = TID;
            PerUserCredit = perUserCredit;
            // The chosen user ids travel together as one string in GetUserID; AdminID is copied
            // from User.shared at construction.
            GetUserID = userIds;
            AdminID = User.shared.UserID;
        }
        public int TournamentID { get; set; }
        public int PerUserCredit { get; set; }
        public string GetUserID { get; set; }
        public int AdminID { get; set; }
    }
}
