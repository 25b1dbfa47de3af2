/*
 * Top wicket takers reply rows with rank, names, wicket count, matches and an image path, plus a
 * wrapper that holds the list.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class TopWktsTakenList
    {
        public int SrNo { get; set; }
        public string Username { get; set; }
        public string TeamName { get; set; }

        public int Wkts { get; set; }
        public int? NoOfMatches { get; set; }
        public string ImgPath { get; set; }
        public string LastUpdatedDate { get; set; }

        /// <summary>
        /// Same as the scorer rows: base URL plus ImgPath with no null check, unlike the tournament
        /// and team image properties.
        /// </summary>
        public string imgPath
        {
            get
            {
                return Constants.imgBaseUrl + ImgPath;
            }
        }
    }
    public class TopWicketListResults
    {
        public List<TopWktsTakenList> TopWktsTakenList;


    }
}
