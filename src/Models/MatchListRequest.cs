/*
 * Request bodies for match results: reporting a winner and loser in a tournament, asking for one
 * match's details by number, and saving edited per-team result rows together with the match
 * outcome.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class MatchResultRequest
    {
        public MatchResultRequest(int winID, int loseID, int TID)
        {
            WinningUserID = winID;
            LosingUserID = loseID;
            TournamentID = TID;
        }
        public int WinningUserID { get; set; }
        public int LosingUserID { get; set; }
        public int TournamentID { get; set; }
    }

    public class GetMatchDetailRequest
    {
        public GetMatchDetailRequest(int mNo)
        {
            MatchNo = mNo;
        }

        public int MatchNo { get; set; }
    }

    public class MatchResultEditSaveRequest
    {
        public MatchResultEditSaveRequest(List<MatchResultDetailItem> MatchRes, int winID, int loseID, int TID, int mNo)
        {
            MatchResult = MatchRes;
            WinningUserID = winID;
            LosingUserID = loseID;
            TournamentID = TID;
            MatchNo = mNo;

            // FileName is always the fixed "123.jpg". UserID is copied from User.shared when the
            // object is built, so the shared user must be set first, and later changes to it are
            // not picked up.
            FileName = "123.jpg";
            UserID = User.shared.UserID;
        }

        public  List<MatchResultDetailItem> MatchResult { get; set; }

        public int WinningUserID { get; set; }
        public int LosingUserID { get; set; }
        public int TournamentID { get; set; }
        public int MatchNo { get; set; }

        public string FileName { get; set; }
        public int UserID { get; set; }
    }
}
