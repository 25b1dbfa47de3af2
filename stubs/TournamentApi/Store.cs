// Stand-in for the app's server (see Program.cs): the data and the sixteen APIs the app calls.
// Standings, top scorers and top wicket-takers are worked out from the league's match results.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TelneNo.Models;

namespace TournamentApi
{
    public class UserRecord
    {
        public int UserID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MobileNo { get; set; }
        public string IMEI { get; set; }
        public string IMSI { get; set; }
        public string GameID { get; set; }
        public string ImagePath { get; set; }
        public int UserTypeID { get; set; }
        public int Credits { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsActive { get; set; }
        public string FaceID { get; set; }
        public bool IsFaceIDCheck { get; set; }
    }

    public class LeagueRecord
    {
        public int TournamentID { get; set; }
        public string TournamentName { get; set; }
        public string TournamentDesc { get; set; }
        public string TournamentRules { get; set; }
        public bool? IsCoinTournament { get; set; }
        public DateTime? CreatedDate { get; set; }
        public bool? IsActive { get; set; }
        public bool? AllowDuplicate { get; set; }
        public int? NoOfMatches { get; set; }
        public bool? IsOneDayMatch { get; set; }
        public string TournamentImage { get; set; }
        public int CreatedBy { get; set; }
    }

    public class MemberRecord
    {
        public int TournamentID { get; set; }
        public int UserID { get; set; }
        public int TeamID { get; set; }
        public int Credits { get; set; }
    }

    public class Data
    {
        public List<UserRecord> Users { get; set; } = new List<UserRecord>();
        public List<TournamentTeam> Teams { get; set; } = new List<TournamentTeam>();
        public List<LeagueRecord> Leagues { get; set; } = new List<LeagueRecord>();
        public List<MemberRecord> Members { get; set; } = new List<MemberRecord>();
        public List<MatchResultDetailItem> Matches { get; set; } = new List<MatchResultDetailItem>();
    }

    /// <summary>A request the server turns down; the app toasts the message.</summary>
    public class Refusal : Exception
    {
        public Refusal(string message) : base(message)
        {
        }
    }

    public class Store
    {
        readonly string dataFile;
        readonly Data data;

        public string ImagesFolder { get; }

        public Store(string folder, string seedFile)
        {
            dataFile = Path.Combine(folder, "data.json");
            ImagesFolder = Path.Combine(folder, "images");
            Directory.CreateDirectory(ImagesFolder);
            data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(File.Exists(dataFile) ? dataFile : seedFile));
        }

        /// <summary>The APIs that change the data; only they write the data file.</summary>
        static readonly HashSet<string> changes = new HashSet<string>
        {
            "SignUp", "CreateTournament", "DeleteTournament", "SaveUserInTournament", "UpdateTournamentUserTeam", "MatchResultEditSave"
        };

        /// <summary>
        /// The reply as JSON, written while the data is locked: the bodies are queries over the
        /// live data.
        /// </summary>
        public string Handle(string apiName, JObject r)
        {
            lock (data)
            {
                ServiceResults reply;
                try
                {
                    reply = new ServiceResults { Header = new ServiceHeader { Status = true, Msg = "Success" }, Body = Run(apiName, r) };
                    if (changes.Contains(apiName))
                        File.WriteAllText(dataFile, JsonConvert.SerializeObject(data, Formatting.Indented));
                }
                catch (Refusal refusal)
                {
                    reply = new ServiceResults { Header = new ServiceHeader { Status = false, Msg = refusal.Message }, Body = null };
                }
                return JsonConvert.SerializeObject(reply);
            }
        }

        object Run(string apiName, JObject r)
        {
            switch (apiName)
            {
                case "Login": return Login(r);
                case "SignUp": return SignUp(r);
                case "TournamentList": return TournamentList(r);
                case "CreateTournament": return CreateTournament(r);
                case "DeleteTournament":
                    League((int)r["TournamentID"]).IsActive = false;
                    return new { };
                case "UserList":
                    return new { UserList = data.Users.Select(u => new { u.UserID, u.Username, u.Email, u.FirstName, u.LastName, u.IMEI, u.IMSI, u.GameID, ImgFileName = u.ImagePath, u.UserTypeID, u.Credits, u.CreatedDate, u.IsActive }) };
                case "GetUsersByTournamentID": return UsersByTournament((int)r["TournamentID"]);
                case "SaveUserInTournament": return SaveUsers(r);
                case "GetTournamentUserDetail": return UserDetail((int)r["TournamentID"]);
                case "UpdateTournamentUserTeam": return UpdateTeam(r);
                case "GetResultSummary": return ResultSummary(r);
                case "GetMatchDetail":
                    var rows = data.Matches.Where(m => m.MatchNo == (int)r["MatchNo"]).OrderByDescending(m => m.IsWin).ToList();
                    if (rows.Count == 0)
                        throw new Refusal("Match not found");
                    return new { MatchList = rows };
                case "MatchResultEditSave": return SaveMatch(r);
                case "StandingInfo": return Standings((int)r["TournamentID"]);
                case "TopScorerList":
                    return new { TopScorerList = Figures((int)r["TournamentID"], (f, rows) => new { f.Username, f.TeamName, f.ImgPath, f.NoOfMatches, f.LastUpdatedDate, RunsScored = rows.Sum(m => m.RunsScored) }) };
                case "TopWktsTaken":
                    return new { TopWktsTakenList = Figures((int)r["TournamentID"], (f, rows) => new { f.Username, f.TeamName, f.ImgPath, f.NoOfMatches, f.LastUpdatedDate, Wkts = rows.Sum(m => m.WktsTaken) }) };
                default:
                    throw new Refusal("Unknown API " + apiName);
            }
        }

        #region Users

        object UserBody(UserRecord u)
        {
            var info = JObject.FromObject(u);
            info.Remove("Password");
            return new { UserInfo = new[] { info }, StandingsInfo = new object[0], TournamentName = "" };
        }

        object Login(JObject r)
        {
            var user = data.Users.FirstOrDefault(u => u.IsActive
                && string.Equals(u.Username, (string)r["UserName"], StringComparison.OrdinalIgnoreCase)
                && u.Password == (string)r["Password"]);
            if (user == null)
                throw new Refusal("Invalid username or password");
            return UserBody(user);
        }

        object SignUp(JObject r)
        {
            string name = ((string)r["UserName"] ?? "").Trim();
            if (data.Users.Any(u => string.Equals(u.Username, name, StringComparison.OrdinalIgnoreCase)))
                throw new Refusal("Username already exists");
            var user = new UserRecord
            {
                UserID = data.Users.Max(u => u.UserID) + 1,
                Username = name,
                Password = (string)r["Password"],
                Email = (string)r["Email"],
                FirstName = (string)r["FirstName"],
                LastName = (string)r["LastName"],
                MobileNo = (string)r["MobileNo"],
                IMEI = (string)r["IMEI"],
                IMSI = (string)r["IMSI"],
                GameID = (string)r["GameID"],
                FaceID = (string)r["FaceID"],
                UserTypeID = 2,
                IsFaceIDCheck = true,
                IsActive = true,
                CreatedDate = DateTime.Now
            };
            user.ImagePath = SaveImage((string)r["ImgBase64"], "users", user.UserID);
            data.Users.Add(user);
            return UserBody(user);
        }

        UserRecord User(int id) => data.Users.FirstOrDefault(u => u.UserID == id);

        #endregion

        #region Leagues

        LeagueRecord League(int id)
        {
            return data.Leagues.FirstOrDefault(l => l.TournamentID == id && l.IsActive == true) ?? throw new Refusal("League not found");
        }

        object TournamentList(JObject r)
        {
            var user = User((int)r["UserID"]);
            bool admin = user != null && (user.UserTypeID == 1 || user.UserTypeID == 4);
            return new
            {
                TournamentList = data.Leagues.Where(l => l.IsActive == true
                    && (admin || data.Members.Any(m => m.TournamentID == l.TournamentID && m.UserID == user?.UserID)))
            };
        }

        object CreateTournament(JObject r)
        {
            int id = (int)r["TournamentID"];
            LeagueRecord league;
            if (id == 0)
            {
                league = new LeagueRecord
                {
                    TournamentID = data.Leagues.Select(l => l.TournamentID).DefaultIfEmpty(0).Max() + 1,
                    CreatedDate = DateTime.Now,
                    IsActive = true,
                    CreatedBy = (int)r["UserID"]
                };
                data.Leagues.Add(league);
            }
            else
            {
                league = League(id);
            }
            league.TournamentName = (string)r["TournamentName"];
            league.TournamentDesc = (string)r["TournamentDesc"];
            league.TournamentRules = (string)r["TournamentRules"];
            league.NoOfMatches = (int?)r["NoOfMatches"];
            league.IsOneDayMatch = (bool?)r["IsOneDayMatch"];
            league.AllowDuplicate = (bool?)r["AllowDuplicate"];
            league.IsCoinTournament = (bool?)r["IsCoinTournament"];
            // A save without a new logo keeps the old one.
            league.TournamentImage = SaveImage((string)r["TournamentImageBase64"], "leagues", league.TournamentID) ?? league.TournamentImage;
            return new { league.TournamentID };
        }

        /// <summary>Stores a Base64 photo under images/ and gives its path from the image base address.</summary>
        string SaveImage(string base64, string kind, int id)
        {
            if (string.IsNullOrEmpty(base64))
                return null;
            string name = $"{kind}/{id}-{DateTime.Now.Ticks}.jpg";
            Directory.CreateDirectory(Path.Combine(ImagesFolder, kind));
            File.WriteAllBytes(Path.Combine(ImagesFolder, name), Convert.FromBase64String(base64));
            return "images/" + name;
        }

        #endregion

        #region Members and teams

        List<MemberRecord> Members(int tournamentID)
        {
            League(tournamentID);
            return data.Members.Where(m => m.TournamentID == tournamentID && User(m.UserID) != null).ToList();
        }

        object UsersByTournament(int tournamentID)
        {
            var members = Members(tournamentID);
            return new
            {
                SelectedUserList = members.Select(m => new { m.UserID, User(m.UserID).Username }),
                UserList = data.Users.Where(u => u.IsActive && !members.Any(m => m.UserID == u.UserID)).Select(u => new { u.UserID, u.Username })
            };
        }

        object SaveUsers(JObject r)
        {
            int tournamentID = (int)r["TournamentID"];
            var kept = Members(tournamentID);
            var ids = ((string)r["GetUserID"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())).Distinct().ToList();
            if (ids.Any(id => User(id) == null))
                throw new Refusal("User not found");
            data.Members.RemoveAll(m => m.TournamentID == tournamentID);
            foreach (int id in ids)
            {
                data.Members.Add(new MemberRecord
                {
                    TournamentID = tournamentID,
                    UserID = id,
                    TeamID = kept.FirstOrDefault(m => m.UserID == id)?.TeamID ?? 0,
                    Credits = (int)r["PerUserCredit"]
                });
            }
            return new { };
        }

        TournamentTeam Team(int id) => data.Teams.FirstOrDefault(t => t.TournamentTeamID == id);

        object UserDetail(int tournamentID)
        {
            return new
            {
                SelectedUserList = Members(tournamentID).Select(m => new
                {
                    m.UserID,
                    User(m.UserID).Username,
                    m.TeamID,
                    TeamName = Team(m.TeamID)?.TournamentTeamName,
                    ImgPath = Team(m.TeamID)?.TournamentTeamImgPath
                }),
                TournamentTeam = data.Teams
            };
        }

        object UpdateTeam(JObject r)
        {
            var member = Members((int)r["TournamentID"]).FirstOrDefault(m => m.UserID == (int)r["UserID"]) ?? throw new Refusal("User is not in this league");
            member.TeamID = Team((int)r["TournamentTeamID"])?.TournamentTeamID ?? throw new Refusal("Team not found");
            return new { };
        }

        #endregion

        #region Match results

        /// <summary>The league's match numbers between two members, either side winning, oldest first.</summary>
        object ResultSummary(JObject r)
        {
            int tournamentID = (int)r["TournamentID"];
            League(tournamentID);
            var pair = new[] { (int)r["WinningUserID"], (int)r["LosingUserID"] };
            var matches = data.Matches.Where(m => m.TournamentID == tournamentID).GroupBy(m => m.MatchNo)
                .Where(g => g.Select(m => m.UserID ?? 0).OrderBy(id => id).SequenceEqual(pair.OrderBy(id => id)))
                .OrderBy(g => g.Key)
                .Select((g, i) => new
                {
                    MatchNo = g.Key,
                    MatchNoBetweenUsers = i + 1,
                    g.OrderByDescending(m => m.IsWin).First().MatchResultID,
                    g.First().MatchSummary,
                    g.First().MatchResultImgPath
                });
            return new { MatchList = matches };
        }

        object SaveMatch(JObject r)
        {
            int tournamentID = (int)r["TournamentID"];
            League(tournamentID);
            var rows = r["MatchResult"].ToObject<List<MatchResultDetailItem>>();
            int matchNo = (int)r["MatchNo"];
            if (matchNo == 0)
                matchNo = data.Matches.Select(m => m.MatchNo ?? 0).DefaultIfEmpty(0).Max() + 1;
            else if (data.Matches.RemoveAll(m => m.MatchNo == matchNo) == 0)
                throw new Refusal("Match not found");
            int nextID = data.Matches.Select(m => m.MatchResultID).DefaultIfEmpty(0).Max() + 1;
            foreach (var row in rows)
            {
                row.MatchResultID = nextID++;
                row.MatchNo = matchNo;
                row.TournamentID = tournamentID;
                row.CreatedDate = DateTime.Now;
                row.IsActive = true;
                row.CreatedBy = (int)r["UserID"];
                data.Matches.Add(row);
            }
            return new { MatchNo = matchNo };
        }

        /// <summary>What every figures row of a member holds, and the member's result rows in the league.</summary>
        class MemberFigures
        {
            public string Username, TeamName, ImgPath, LastUpdatedDate;
            public int NoOfMatches;
        }

        List<object> Figures(int tournamentID, Func<MemberFigures, List<MatchResultDetailItem>, object> row)
        {
            var leagueRows = data.Matches.Where(m => m.TournamentID == tournamentID).ToList();
            string updated = LastUpdated(leagueRows);
            return Members(tournamentID).Select(m =>
            {
                var rows = leagueRows.Where(x => x.UserID == m.UserID).ToList();
                var team = Team(m.TeamID);
                return row(new MemberFigures
                {
                    Username = User(m.UserID).Username,
                    TeamName = team?.TournamentTeamName,
                    ImgPath = team?.TournamentTeamImgPath,
                    NoOfMatches = rows.Count,
                    LastUpdatedDate = updated
                }, rows);
            }).ToList();
        }

        static string LastUpdated(List<MatchResultDetailItem> rows)
        {
            return rows.Count == 0 ? "" : rows.Max(m => m.CreatedDate)?.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
        }

        object Standings(int tournamentID)
        {
            var rows = Figures(tournamentID, (f, mine) =>
            {
                int wins = mine.Count(m => m.IsWin);
                return new
                {
                    f.Username,
                    f.TeamName,
                    f.ImgPath,
                    f.NoOfMatches,
                    f.LastUpdatedDate,
                    Win = wins,
                    Loss = mine.Count - wins,
                    PTS = 2 * wins,
                    Point = 2 * wins,
                    NR = NetRunRate(mine)
                };
            });
            return new { StandingsInfo = rows, LastUpdatedDate = LastUpdated(data.Matches.Where(m => m.TournamentID == tournamentID).ToList()) };
        }

        /// <summary>Runs scored per over played, less runs given per over bowled; no overs gives 0.</summary>
        public static decimal NetRunRate(List<MatchResultDetailItem> rows)
        {
            double played = rows.Sum(m => Overs(m.OversPlayed));
            double bowled = rows.Sum(m => Overs(m.OversBowled));
            double rate = (played > 0 ? rows.Sum(m => m.RunsScored) / played : 0) - (bowled > 0 ? rows.Sum(m => m.RunsGiven) / bowled : 0);
            return Math.Round((decimal)rate, 3, MidpointRounding.AwayFromZero);
        }

        /// <summary>Overs written o.b: 12.4 is 12 overs and 4 balls.</summary>
        static double Overs(double oversBalls)
        {
            double overs = Math.Floor(oversBalls);
            return overs + Math.Round((oversBalls - overs) * 10) / 6;
        }

        #endregion
    }
}
