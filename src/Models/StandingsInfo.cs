/*
 * Holds one row of tournament standings: a caller fills the raw team and score fields, and
 * read-only properties turn them into labelled display strings. Nothing in the class raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace TelneNo.Models
{
    public class StandingsInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public int SrNo { get; set; }
        public string TeamName { get; set; }
        public string Username { get; set; }
        public string NoOfMatches { get; set; }
        public int Point { get; set; }
        public int Win { get; set; }
        public int Loss { get; set; }
        public int PTS { get; set; }
        public decimal NR { get; set; }
        public string ImgPath { get; set; }
        public string LastUpdatedDate { get; set; }

        public string Points
        {
            get
            {
                // For example, a Point of 12 gives "12 Points".
                return Convert.ToString(Point) + " Points";
            }
        }
        public string Wins
        {
            get
            {
                return "Win: " + Convert.ToString(Win);
            }
        }
        public string Lost
        {
            get
            {
                return "Lost: " + Convert.ToString(Loss);
            }
        }
        /// <summary>
        /// Member names are case-sensitive, so this and the lowercase properties below are separate
        /// from PTS, NR and ImgPath, each giving a labelled or prefixed string.
        /// </summary>
        public string pts
        {
            get
            {
                return "PTS: " + Convert.ToString(PTS);
            }
        }
        public string nr
        {
            get
            {
                // Convert.ToString formats the decimal with the current culture, so 1.5 may show
                // as "NR: 1,5" in some cultures.
                return "NR: " + Convert.ToString(NR);
            }
        }
        public string imgPath
        {
            get
            {
                // Joins the strings with no separator, so ImgPath must already fit onto
                // imgBaseUrl.
                return Constants.imgBaseUrl + ImgPath;
            }
        }
    }
}
