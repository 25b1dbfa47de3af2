/*
 * Reply listing the users already selected for a tournament and the full user list, both as id and
 * name pairs.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class TournamentUserList
    {
        public int UserID { get; set; }
        public string Username { get; set; }
    }
    public class TournamentUserListResults
    {
        public List<TournamentUserList> SelectedUserList;
        public List<TournamentUserList> UserList;
    }
}
