/*
 * Top scorer reply rows with rank, names, runs, matches and a server image path, plus a wrapper
 * that holds the list.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class TopScorerList
    {
        public int SrNo { get; set; }
        public string Username { get; set; }
        public string TeamName { get; set; }
        public int RunsScored { get; set; }
        public int? NoOfMatches { get; set; }
        public string ImgPath { get; set; }
        public string LastUpdatedDate { get; set; }

        /// <summary>
        /// Puts Constants.imgBaseUrl in front of ImgPath with no null check, so a null ImgPath
        /// yields the bare base URL.
        /// </summary>
        public string imgPath
        {
            get
            {
                return Constants.imgBaseUrl + ImgPath;
            }
        }
    }
    public class TopScorerListResults
    {
        public List<TopScorerList> TopScorerList;

        
    }
}
