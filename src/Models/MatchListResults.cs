/*
 * Response shapes for match results: a full per-team row with batting, bowling and approval
 * fields, a short list entry with number, summary and image path, and two wrappers that hold lists
 * of each.
 */
using System;
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class MatchResultDetailItem
    {
        public int MatchResultID { get; set; }
        public int TeamID1 { get; set; }
        public int TeamID2 { get; set; }
        public bool IsWin { get; set; }
        public int RunsScored { get; set; }
        public double OversPlayed { get; set; }
        public double WktsFall { get; set; }
        public int RunsGiven { get; set; }
        public double OversBowled { get; set; }
        public int WktsTaken { get; set; }
        public int FiveWktTaken { get; set; }
        public int FiftiesScored { get; set; }
        public int FiveWktGiven { get; set; }
        public int FiftiesGiven { get; set; }
        public string MatchSummary { get; set; }
        public string MatchResultImgPath { get; set; }

        /// <summary>
        /// These metadata fields are nullable, so a reply that omits them leaves them null rather
        /// than zero or false.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        public bool? IsActive { get; set; }
        public int? TournamentID { get; set; }
        public int? MatchNo { get; set; }
        
        public bool? IsApproveByAdmin { get; set; }
        public int? CreatedBy { get; set; }
        public int? UserID { get; set; }
    }

    public class MatchResultItem
    {
        public int MatchNo { get; set; }
        public int MatchNoBetweenUsers { get; set; }
        public int MatchResultID { get; set; }
        public string MatchSummary { get; set; }
        public string MatchResultImgPath { get; set; }
    }
    public class MatchListDetailResults
    {
        /// <summary>
        /// A property here but a public field in MatchListResults; either list stays null until
        /// assigned.
        /// </summary>
        public List<MatchResultDetailItem> MatchList { get; set; }
    }

    public class MatchListResults
    {
        public List<MatchResultItem> MatchList;
    }
}
