/*
 * Tournament list reply. Each row holds a tournament's settings and image path and adds display
 * strings for the full image URL and a coin label.
 */
using System;
using System.Collections.Generic;
  

namespace TelneNo.Models
{ 
    public class TournamentList
    {
        public int TournamentID { get; set; }
        public string TournamentName { get; set; }
        public string TournamentDesc { get; set; }
        public string TournamentRules { get; set; }
        public bool? IsCoinTournament { get; set; }
        public  DateTime? CreatedDate { get; set; }
        public bool? IsActive { get; set; }
        public bool? AllowDuplicate { get; set; }
        public int? NoOfMatches { get; set; }
        public bool? IsOneDayMatch { get; set; }
        public string TournamentImage { get; set; }

        public string tournImg
        {
            get
            {
                // A null image path gives an empty string instead of the bare base URL; "t/1.png"
                // becomes Constants.imgBaseUrl followed by "t/1.png".
                if (TournamentImage != null)
                {
                    return Constants.imgBaseUrl + TournamentImage;
                }
                else
                {
                    return "";
                }
                
            }
            
        }

        public string Coined
        {
            get
            {
                // Comparing with true treats null the same as false, so only an explicit true
                // shows "Coined".
                if (IsCoinTournament == true)
                {
                    return "Coined";
                }
                else
                {
                    return "";
                }

            }

        }
    }
    public class TournamentListResults
    {
        public List<TournamentList> TournamentList;
    }
}
