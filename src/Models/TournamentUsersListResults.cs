/*
 * Reply for a tournament's user-team assignments: users with their current team, the tournament's
 * available teams, and a wrapper holding both lists, which TournamentUsersListViewModel copies
 * into its collections.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class TournamentUserTeamList
    {
        public int UserID { get; set; }
        public string Username { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string ImgPath { get; set; }

        /// <summary>
        /// Returns an empty string for a null path, otherwise Constants.imgBaseUrl followed by the
        /// path.
        /// </summary>
        public string teamImg
        {
            get
            {
                if (ImgPath != null)
                {
                    return Constants.imgBaseUrl + ImgPath;
                }
                else
                {
                    return "";
                }

            }

        }
    }

    public class TournamentTeam
    {
        public int TournamentTeamID { get; set; }
        public string TournamentTeamName { get; set; }
        public string TournamentTeamImgPath { get; set; }

        /// <summary>
        /// Same null handling as TournamentUserTeamList.teamImg, applied to the team's own image
        /// path.
        /// </summary>
        public string teamImg
        {
            get
            {
                if (TournamentTeamImgPath != null)
                {
                    return Constants.imgBaseUrl + TournamentTeamImgPath;
                }
                else
                {
                    return "";
                }

            }

        }
    }


    public class TournamentUserTeamListResults
    { 
        public List<TournamentUserTeamList> SelectedUserList;
        public List<TournamentTeam> TournamentTeam;
    }
}
