/*
 * Request bodies for tournaments: listing them for the current user and user type, adding or
 * editing one with its settings and a Base64 image, and deleting one by id. The user fields are
 * read from User.shared at construction, so that user must be set beforehand.
 */
namespace TelneNo.Models
{
    public class TournamentListRequest  
    {
        public TournamentListRequest()
        {
            APIKey = Constants.apiKey;
            APIName = "TournamentList";

            UserID = User.shared.UserID;
            UserTypeID = User.shared.UserTypeID;
        }

        public string APIKey { get; set; }

        public string APIName { get; set; }
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
    }


    public class TournamentAddEditRequest
    {
        /// <summary>
        /// The nullable settings always get values here; they become null only if a caller clears
        /// them after construction.
        /// </summary>
        public TournamentAddEditRequest(int TID, string name, string desc, string rules, int noOfMatches, bool isOD, bool isDup, bool isCoin, string b64)
        {
            TournamentID = TID;

            UserID = User.shared.UserID;
            TournamentName = name;
            TournamentDesc = desc;
            TournamentRules = rules;
            NoOfMatches = noOfMatches;
            IsOneDayMatch = isOD;
            AllowDuplicate = isDup;
            IsCoinTournament = isCoin;
            TournamentImageBase64 = b64;
        }
        public int UserID { get; set; }
        public int TournamentID { get; set; }
        public string TournamentName { get; set; }
        public string TournamentDesc { get; set; }
        public string TournamentRules { get; set; }
        public int? NoOfMatches { get; set; }
        public bool? IsOneDayMatch { get; set; }
        public bool? AllowDuplicate { get; set; }
        public bool? IsCoinTournament { get; set; }
        public string TournamentImageBase64 { get; set; }
    }

    /// <summary>
    /// Carries only the tournament id, without the API key or user fields.
    /// </summary>
    public class TournamentDeleteRequest
    {
        public TournamentDeleteRequest(int TID)
        {
            TournamentID = TID;
        }
        public int TournamentID { get; set; }
    }
}
