/*
 * Reply body for SignUp and Login; those callers read only UserInfo's first entry and
 * TournamentName.
 */
using System;
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class UserResult
    {
        public List<User> UserInfo { get; set; }
        public List<StandingsInfo> StandingsInfo { get; set; }
        public String TournamentName { get; set; }
    }
}
