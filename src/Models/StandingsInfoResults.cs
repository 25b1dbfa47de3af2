/*
 * Standings reply: a list of StandingsInfo rows and the last update time as text.
 */
using System.Collections.Generic;

namespace TelneNo.Models
{
    public class StandingsInfoResults
    {
        public List<StandingsInfo> StandingsInfo;
        public string LastUpdatedDate { get; set; }
    }
}
